/*
 * Gives view models a common base that raises property-change notifications through
 * ObservableObject.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace GUI.ViewModels;

public class ViewModelBase : ObservableObject
{
    public ViewModelBase()
    {
    }
}
