/*
 * Offers the selectable displays as a collection that reports its changes.
 */
using System.Collections.ObjectModel;

namespace Core.Capturing;

public interface IDisplayService
{
    ObservableCollection<DisplayInfo> AvailableDisplays { get; }
}
