using Avalonia.Headless.XUnit;
using Core.Settings;
using GUI;
using GUI.ViewModels;
using Xunit;

public class DisplayTests
{
    [AvaloniaFact]
    public void WindowOpensWithBothXScreens()
    {
        var window = App.ShowMainWindow();
        Assert.True(window.IsVisible);
        Assert.Equal([1920, 1280], ((MainWindowViewModel)window.DataContext!).DisplayList.Select(x => x.Width));
    }

    [AvaloniaFact]
    public void ChosenDisplayIsKeptAndAMissingOneFallsBack()
    {
        var viewModel = TestApp.Start();
        viewModel.Display = viewModel.DisplayList[1];
        Assert.Equal(1, TestApp.Start().Display!.Id);

        new AppSettings { SelectedDisplayId = 42 }.Save();
        Assert.Equal(0, TestApp.Start().Display!.Id);
    }
}
