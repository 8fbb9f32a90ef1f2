/*
 * Lists, captures and locates the pointer on displays through WinScreenStreamLib, turning its
 * display records into the base class's DisplayInfo values.
 */
namespace Core.Capturing;

public class WindowsDisplayService : DisplayServiceBase
{
    protected override IEnumerable<DisplayInfo> ListDisplays()
    {
        // A fixed ten-slot array is passed with its length, and the count returned bounds the loop
        // below.
        var displays = new WinScreenStreamLib.DisplayInfo[10];
        int count = WinScreenStreamLib.GetActiveDisplays(displays, displays.Length);
        for (var i = 0; i < count; ++i)
        {
            var display = displays[i]!;
            yield return new DisplayInfo
            (
                display.id,
                display.width,
                display.height,
                display.isPrimary,
                display.left,
                display.top,
                DpiX: (int)display.dpiX,
                DpiY: (int)display.dpiY
            );
        }
    }

    public override bool CaptureRegion(DisplayInfo display, int x, int y, int width, int height, byte[] buffer) =>
        WinScreenStreamLib.CaptureDisplay(display.Id, x, y, width, height, buffer);

    public override (int X, int Y)? GetPointerPosition(DisplayInfo display) =>
        WinScreenStreamLib.GetCursorPosition(display.Id, out var x, out var y) ? (x, y) : null;
}
