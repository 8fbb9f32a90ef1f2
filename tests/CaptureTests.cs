/*
 * Drives capture through the view model on the X screens: a permission check, a previewed capture,
 * a region pushed off the display, and pointer-centred auto-locate.
 */
using System.Diagnostics;
using Avalonia.Headless.XUnit;
using Xunit;

public class CaptureTests
{
    [AvaloniaFact]
    public async Task PermissionCheckAndCaptureRunWithPreviewAndARegionOutsideTheDisplay()
    {
        var viewModel = TestApp.Start();
        await viewModel.ExecuteCheckPermissionAsync();
        // True here means the one capture made by the check succeeded.
        Assert.True(viewModel.CheckPermissionRequired);
        viewModel.PreviewProp = true;
        await TestApp.Capture(viewModel);
        Assert.True(viewModel.FrameRate > 0);
        Assert.Equal(960, viewModel.CaptureImage!.PixelSize.Width);
        // An X of 5000 puts the region past the right edge of both screens, so the capture fails
        // and Status reports the offset.
        viewModel.CaptureXProp = 5000;
        await TestApp.Capture(viewModel);
        Assert.Contains("5000", viewModel.Status);
    }

    [AvaloniaFact]
    public async Task AutoLocateCentresTheRegionOnThePointer()
    {
        var viewModel = TestApp.Start();
        viewModel.AutoLocateProp = true;
        Process.Start("xdotool", "mousemove --screen 0 1000 500").WaitForExit();
        await TestApp.Capture(viewModel);
        // The pointer at 1000,500, less half the region (480 and 80), gives 520,420.
        Assert.Equal((520, 420), (viewModel.CaptureXProp, viewModel.CaptureYProp));
    }
}
