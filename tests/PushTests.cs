/*
 * Walks the push connection and frame dump commands through their empty, connected and
 * disconnected states, using the stub's temp file as the device.
 */
using Avalonia.Headless.XUnit;
using Avalonia.Media.Imaging;
using Xunit;

public class PushTests
{
    [AvaloniaFact]
    public async Task PushGetsFramesWhileConnectedAndDebugButtonsDumpTheLast()
    {
        var viewModel = TestApp.Start();
        var device = Path.Combine(Path.GetTempPath(), "push-display.bgra");
        // Both debug commands report their empty state before any capture.
        viewModel.ExecuteOpenLastFrameDump();
        Assert.Equal("No frame dump yet", viewModel.Status);
        viewModel.ExecuteInspectLastFrame();
        Assert.Equal("No frame captured yet", viewModel.Status);

        viewModel.ConnectionProp = true;
        await viewModel.ExecuteToggleConnectionAsync();
        await TestApp.Capture(viewModel);
        // The file holds exactly one frame, 960*160*4 = 614,400 bytes, because each write rewinds
        // to the start.
        Assert.Equal(960 * 160 * 4, new FileInfo(device).Length);
        viewModel.ExecuteInspectLastFrame();
        Assert.Equal(960, new Bitmap(Path.Combine(Path.GetTempPath(), "last-frame.png")).PixelSize.Width);

        viewModel.ConnectionProp = false;
        await viewModel.ExecuteToggleConnectionAsync();
        // Capturing after disconnecting must not recreate the deleted file, showing that frames no
        // longer reach the device.
        File.Delete(device);
        await TestApp.Capture(viewModel);
        Assert.False(File.Exists(device));
    }
}
