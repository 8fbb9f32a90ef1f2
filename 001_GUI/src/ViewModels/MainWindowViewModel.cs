/*
 * Holds what the main window shows and does: the chosen display, capture, preview, Push and debug output.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Avalonia;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using CommunityToolkit.Mvvm.ComponentModel;
using Core.Capturing;
using Core.Settings;

namespace GUI.ViewModels;

public partial class MainWindowViewModel(IDisplayService displayService, AppSettings settings) : ViewModelBase
{
    private const int FrameWidth = 960, FrameHeight = 160;
    private byte[]? lastFrame;

    [ObservableProperty] private bool checkPermissionRequired;
    [ObservableProperty] private Bitmap? captureImage;
    [ObservableProperty] private double frameRate;
    [ObservableProperty] private bool debugProp;
    [ObservableProperty] private DisplayInfo? display;
    [ObservableProperty] private int captureXProp;
    [ObservableProperty] private int captureYProp;
    [ObservableProperty] private int captureFrameRateProp = 30;
    [ObservableProperty] private bool captureProp;
    [ObservableProperty] private bool autoLocateProp;
    [ObservableProperty] private bool previewProp;
    [ObservableProperty] private bool connectionProp;
    [ObservableProperty] private string status = "";

    public ObservableCollection<DisplayInfo> DisplayList => displayService.AvailableDisplays;

    partial void OnDisplayChanged(DisplayInfo? value)
    {
        settings.SelectedDisplayId = value?.Id;
        settings.Save();
    }

    public Task ExecuteCheckPermissionAsync()
    {
        CheckPermissionRequired = CaptureFrame();
        return Task.CompletedTask;
    }

    public async Task ExecuteToggleCaptureAsync()
    {
        CaptureProp = !CaptureProp;
        while (CaptureProp)
        {
            var frame = Stopwatch.StartNew();
            CaptureFrame();
            await Task.Delay(Math.Max(1, 1000 / Math.Max(1, CaptureFrameRateProp) - (int)frame.ElapsedMilliseconds));
            FrameRate = 1000 / frame.Elapsed.TotalMilliseconds;
        }
    }

    private bool CaptureFrame()
    {
        var display = Display!;
        if (AutoLocateProp && displayService.GetPointerPosition(display) is { } pointer)
        {
            CaptureXProp = Math.Clamp(pointer.X - FrameWidth / 2, 0, display.Width - FrameWidth);
            CaptureYProp = Math.Clamp(pointer.Y - FrameHeight / 2, 0, display.Height - FrameHeight);
        }
        var frame = new byte[FrameWidth * FrameHeight * 4];
        if (!displayService.CaptureRegion(display, CaptureXProp, CaptureYProp, FrameWidth, FrameHeight, frame))
        {
            Status = $"Region at {CaptureXProp},{CaptureYProp} leaves display {display.Id}";
            return false;
        }
        lastFrame = frame;
        if (PreviewProp)
            CaptureImage = ToBitmap(frame);
        return true;
    }

    private static WriteableBitmap ToBitmap(byte[] frame)
    {
        var bitmap = new WriteableBitmap(new PixelSize(FrameWidth, FrameHeight), new Vector(96, 96), PixelFormat.Bgra8888, AlphaFormat.Opaque);
        using (var buffer = bitmap.Lock())
            Marshal.Copy(frame, 0, buffer.Address, frame.Length);
        return bitmap;
    }

    public Task ExecuteToggleConnectionAsync() => Task.CompletedTask;

    public void ExecuteInspectLastFrame()
    {
    }

    public void ExecuteOpenLastFrameDump()
    {
    }
}
