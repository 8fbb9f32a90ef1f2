using Avalonia;
using Avalonia.Headless;
using GUI;

[assembly: AvaloniaTestApplication(typeof(TestApp))]

/* The program's App, headless, with settings in a temp folder. */
public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "tests-config"));
        return AppBuilder.Configure<App>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
    }
}
