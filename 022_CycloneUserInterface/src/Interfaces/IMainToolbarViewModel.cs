/*
 * Disposable toolbar model with a command history and its selected entry, an editable NewCommand
 * string and a commands view model. It offers async commands to send Tcl, reset the main board and
 * abort a script, and a plain command to clear the Tcl input.
 */
using Cyclone.Business.Interfaces.Models;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IMainToolbarViewModel : IDisposable
    {
        ICommandHistory CommandHistory { get; }

        ICommandHistoryItem SelectedCommand { get; }

        string NewCommand { get; set; }
        IAsyncCommand SendTclCommand { get; }
        IAsyncCommand ResetMainBoardCommand { get; }

        IAsyncCommand AbortScriptCommand { get; }
        ICommand ClearTclCommand { get; }
        ICommandsViewModel CommandsViewModel { get; }
    }
}
