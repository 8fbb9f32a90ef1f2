using System.Collections.ObjectModel;

namespace Core.Capturing;

public interface IDisplayService
{
    ObservableCollection<DisplayInfo> AvailableDisplays { get; }
    bool CaptureRegion(DisplayInfo display, int x, int y, int width, int height, byte[] buffer);
    (int X, int Y)? GetPointerPosition(DisplayInfo display);
}
