/*
 * Checks the display list and that the chosen display survives into fresh view models.
 */
using Avalonia.Headless.XUnit;
using Core.Settings;
using Xunit;

public class DisplayTests
{
    [AvaloniaFact]
    public void DisplayListShowsBothXScreensAndTheChosenOneIsKept()
    {
        var viewModel = TestApp.Start();
        Assert.Equal([1920, 1280], viewModel.DisplayList.Select(x => x.Width));
        viewModel.Display = viewModel.DisplayList[1];
        // A fresh start reads back the id that OnDisplayChanged saved.
        Assert.Equal(1, TestApp.Start().Display!.Id);

        // A saved id that matches no screen falls back to display 0.
        new AppSettings { SelectedDisplayId = 42 }.Save();
        Assert.Equal(0, TestApp.Start().Display!.Id);
    }
}
