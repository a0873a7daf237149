/*
 * Base contract for dock panes, reporting property changes for title, content id, visibility and
 * activation state, with a CanClose flag, a bindable close command and a CloseRequested event.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces.Dock
{
    public interface IPaneViewModel : INotifyPropertyChanged
    {
        event EventHandler CloseRequested;
        bool CanClose { get; set; }
        ICommand CloseCommand { get; }
        string ContentId { get; set; }
        bool IsVisible { get; set; }
        bool IsActive { get; set; }
        string Title { get; set; }
    }
}
