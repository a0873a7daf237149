/*
 * Menu contract exposing a layout reset command, a commands view model and the list of tool panes.
 */
using Cyclone.UserInterface.Interfaces.Dock;
using System.Collections.Generic;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IMenuViewModel
    {
        ICommand ResetLayoutCommand { get; }

        ICommandsViewModel CommandsViewModel { get; }

        IList<IToolViewModel> Tools { get; }
    }
}
