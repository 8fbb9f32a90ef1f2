/* Starts the app on the desktop. */
using Avalonia;

namespace GUI;

public static class Program
{
    /// <summary>
    /// Runs Main in a single-threaded COM apartment, as Windows UI components require.
    /// </summary>
    [STAThread]
    public static void Main(string[] args) => BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);

    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>().UsePlatformDetect().LogToTrace();
}
