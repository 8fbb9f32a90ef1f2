/*
 * Holds what the main window shows and does: the chosen display, capture, preview, Push and debug output.
 */
using System.Collections.ObjectModel;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using Core.Capturing;
using Core.Settings;

namespace GUI.ViewModels;

public partial class MainWindowViewModel(IDisplayService displayService, AppSettings settings) : ViewModelBase
{
    [ObservableProperty] private bool checkPermissionRequired;
    [ObservableProperty] private Bitmap? captureImage;
    [ObservableProperty] private double frameRate;
    [ObservableProperty] private bool debugProp;
    [ObservableProperty] private DisplayInfo? display;
    [ObservableProperty] private int captureXProp;
    [ObservableProperty] private int captureYProp;
    [ObservableProperty] private int captureFrameRateProp = 30;
    [ObservableProperty] private bool captureProp;
    [ObservableProperty] private bool autoLocateProp;
    [ObservableProperty] private bool previewProp;
    [ObservableProperty] private bool connectionProp;
    [ObservableProperty] private string status = "";

    public ObservableCollection<DisplayInfo> DisplayList => displayService.AvailableDisplays;

    partial void OnDisplayChanged(DisplayInfo? value)
    {
        settings.SelectedDisplayId = value?.Id;
        settings.Save();
    }

    public Task ExecuteCheckPermissionAsync() => Task.CompletedTask;

    public Task ExecuteToggleCaptureAsync() => Task.CompletedTask;

    public Task ExecuteToggleConnectionAsync() => Task.CompletedTask;

    public void ExecuteInspectLastFrame()
    {
    }

    public void ExecuteOpenLastFrameDump()
    {
    }
}
