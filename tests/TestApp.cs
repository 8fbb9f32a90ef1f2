/*
 * Configures the headless app the tests share and gives helpers that start a fresh main window and
 * run a short capture. Tests run one at a time, since they share the settings file, the device
 * file and the X screens.
 */
using Avalonia;
using Avalonia.Headless;
using GUI;
using GUI.ViewModels;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp()
    {
        // Sends the settings.json written by AppSettings to a test-only folder under temp.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "tests-config"));
        return AppBuilder.Configure<App>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
    }

    public static MainWindowViewModel Start() => (MainWindowViewModel)App.ShowMainWindow().DataContext!;

    public static async Task Capture(MainWindowViewModel viewModel)
    {
        // The first call starts the loop; about 100 ms later the second call clears CaptureProp,
        // and awaiting run waits for the loop's last frame to finish.
        var run = viewModel.ExecuteToggleCaptureAsync();
        await Task.Delay(100);
        await viewModel.ExecuteToggleCaptureAsync();
        await run;
    }
}
