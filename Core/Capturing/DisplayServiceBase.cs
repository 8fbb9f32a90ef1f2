/*
 * Keeps an observable list of displays reported by a platform-specific subclass and rebuilds it
 * each time a non-null Screens object is assigned. Each display's primary flag comes from the
 * Avalonia screen whose origin is within 1 pixel of the display's bounds.
 */
using System.Collections.ObjectModel;
using Avalonia.Controls;
using Avalonia.Platform;
using Core.Settings;

namespace Core.Capturing;

public abstract class DisplayServiceBase : IDisplayService
{
    private Screens? screens;
    protected abstract IEnumerable<DisplayInfo> ListDisplays();
    public abstract bool CaptureRegion(DisplayInfo display, int x, int y, int width, int height, byte[] buffer);
    public abstract (int X, int Y)? GetPointerPosition(DisplayInfo display);

    public Screens Screens
    {
        set
        {
            // Assigning null stores it but leaves the current display list as it was.
            screens = value;
            if (screens is null)
                return;
            AvailableDisplays.Clear();
            // Displays are sorted by Id; a display with no matching screen keeps the IsPrimary
            // value the subclass gave it.
            var displays = from x in ListDisplays()
                orderby x.Id
                select x with { IsPrimary = getScreen(x)?.IsPrimary ?? x.IsPrimary };
            foreach (var display in displays.ToList())
                AvailableDisplays.Add(display);

            Screen? getScreen(DisplayInfo display, int? threshold = null)
            {
                return screens!.All.FirstOrDefault(screen =>
                    Math.Abs(screen.Bounds.X - display.BoundsX) <= (threshold ?? 1) &&
                    Math.Abs(screen.Bounds.Y - display.BoundsY) <= (threshold ?? 1)
                );
            }
        }
    }

    /// <summary>
    /// Falls back to the first display when settings are null, no id is selected or no display has
    /// that id; returns null if the list is empty.
    /// </summary>
    public DisplayInfo? GetDefaultDisplay(AppSettings? settings) => GetDisplay(settings?.SelectedDisplayId) ?? AvailableDisplays.FirstOrDefault();
    public DisplayInfo? GetDisplay(int? displayId) => AvailableDisplays.FirstOrDefault(x => x.Id == displayId);

    public ObservableCollection<DisplayInfo> AvailableDisplays { get; } = [];
}
