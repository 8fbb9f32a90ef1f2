using Avalonia;
using Avalonia.Headless;
using GUI;
using GUI.ViewModels;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/* The program's App, headless, with settings in a temp folder. */
public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "tests-config"));
        return AppBuilder.Configure<App>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
    }

    public static MainWindowViewModel Start() => (MainWindowViewModel)App.ShowMainWindow().DataContext!;

    public static async Task Capture(MainWindowViewModel viewModel, int milliseconds)
    {
        var run = viewModel.ExecuteToggleCaptureAsync();
        await Task.Delay(milliseconds);
        await viewModel.ExecuteToggleCaptureAsync();
        await run;
    }
}
