/* Joins the services to the view model and opens the main window. */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Core.Capturing;
using Core.Settings;
using GUI.ViewModels;
using GUI.Views;

namespace GUI;

public class App : Application
{
    public override void Initialize() => AvaloniaXamlLoader.Load(this);

    public override void OnFrameworkInitializationCompleted()
    {
        // Only a classic desktop lifetime gets a main window here.
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            desktop.MainWindow = ShowMainWindow();
        base.OnFrameworkInitializationCompleted();
    }

    /// <summary>
    /// Builds the display service, settings and view model, shows the window, and only then hands
    /// the window's screens to the service and picks the starting display; the tests call it
    /// directly to get a fresh view model each time.
    /// </summary>
    public static MainWindow ShowMainWindow()
    {
        var displayService = new WindowsDisplayService();
        var settings = AppSettings.Load();
        var viewModel = new MainWindowViewModel(displayService, settings);
        var window = new MainWindow { DataContext = viewModel };
        window.Show();
        displayService.Screens = window.Screens;
        // Setting a display that differs from null fires OnDisplayChanged, so the starting choice
        // is written straight back to settings.
        viewModel.Display = displayService.GetDefaultDisplay(settings);
        return window;
    }
}
