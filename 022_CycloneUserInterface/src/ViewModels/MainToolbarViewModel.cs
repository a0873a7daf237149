/*
 * Backs the main toolbar by sending Tcl text to the printer adapter, resetting the main board and
 * aborting a running script. The text to send is either typed or picked from the command history.
 * All four commands are created on first read, and the three async ones wrap their adapter call in
 * Task.Factory.StartNew. SendTcl records each sent command in CommandHistory and selects it.
 * Changes to the typed text or the selection re-evaluate whether sending is allowed. The printer
 * adapter comes from InterfaceRepository, and its property changes are watched until Dispose
 * removes the handler.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Cyclone.Business.Interfaces.Models;
using Cyclone.Business.Models;
using Cyclone.UserInterface.Interfaces;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
  internal class MainToolbarViewModel : ViewModelBase, IMainToolbarViewModel, IDisposable
  {
    /// <summary>
    /// Set in the constructor; Dispose sets it to null after removing the PropertyChanged handler.
    /// </summary>
    private IPrinterAdapter _printerAdapter;
    private ICommandHistoryItem _selectedCommand;
    private string _newCommand;
    private ICommand _clearTclCommand;
    private IAsyncCommand _sendTclCommand;
    private IAsyncCommand _resetMainBoardCommand;
    private IAsyncCommand _abortScriptCommand;

    public MainToolbarViewModel(ICommandsViewModel commandsViewModel, ICommandHistory commandHistory)
      : base("ToolbarViewModel")
    {
      // Resolved before the argument checks, so a missing registration throws
      // NullReferenceException even when the arguments are also null.
      _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>() ?? throw new NullReferenceException(nameof(_printerAdapter));

      if (commandsViewModel == null)
        throw new ArgumentNullException("commandsViewModel");

      if (commandHistory == null)
        throw new ArgumentNullException("commandHistory");

      _printerAdapter.PropertyChanged += OnPrinterPropertyChanged;

      CommandHistory = commandHistory;
      CommandsViewModel = commandsViewModel;
    }

    public ICommandHistory CommandHistory { get; private set; }
    public ICommandsViewModel CommandsViewModel { get; private set; }

    public IAsyncCommand ResetMainBoardCommand
    {
      get
      {
        // Created once and reused; CanSendCommand returns true, so its predicate never disables
        // this command.
        return _resetMainBoardCommand ?? (_resetMainBoardCommand = new AsyncDelegateCommand(ResetMainBoard, CanSendCommand));
      }
    }

    public IAsyncCommand AbortScriptCommand
    {
      get
      {
        return _abortScriptCommand ?? (_abortScriptCommand = new AsyncDelegateCommand(AbortScript, CanAbortScript));
      }
    }

    public IAsyncCommand SendTclCommand
    {
      get
      {
        return _sendTclCommand ?? (_sendTclCommand = new AsyncDelegateCommand(SendTcl, CanSendTclCommand));
      }
    }

    public ICommand ClearTclCommand
    {
      get
      {
        return _clearTclCommand ??
               (_clearTclCommand = new DelegateCommand(ClearTcl));
      }
    }

    public ICommandHistoryItem SelectedCommand
    {
      get { return _selectedCommand; }
      private set
      {
        if (Equals(value, _selectedCommand))
          return;

        _selectedCommand = value;
        NotifyPropertyChanged();

        // Uses the backing field directly, so SendTclCommand must have been read before this
        // setter runs. The re-check is needed because GetCurrentCommand depends on the selection.
        _sendTclCommand.RaiseCanExecuteChanged();
      }
    }

    public string NewCommand
    {
      get { return _newCommand; }
      set
      {
        if (value == _newCommand)
          return;

        _newCommand = value;
        NotifyPropertyChanged();

        _sendTclCommand.RaiseCanExecuteChanged();
      }
    }

    public void Dispose()
    {
      if (_printerAdapter != null)
      {
        _printerAdapter.PropertyChanged -= OnPrinterPropertyChanged;
        _printerAdapter = null;
      }
    }

    /// <summary>
    /// Typed text wins when it is non-empty and differs from the selection. Example: with selection
    /// 'reset', a NewCommand of '' or 'reset' gives 'reset' and 'status' gives 'status'. With no
    /// selection, NewCommand is returned even when null.
    /// </summary>
    private string GetCurrentCommand()
    {
      if (SelectedCommand == null)
        return NewCommand;

      if (!string.IsNullOrEmpty(NewCommand) && SelectedCommand.Command != NewCommand)
        return NewCommand;
      
      return SelectedCommand.Command;
    }

    private bool CanSendTclCommand()
    {
      var command = GetCurrentCommand();

      return CanSendCommand() && !string.IsNullOrEmpty(command);
    }

    private bool CanSendCommand()
    {
      return true;
    }

    private bool CanAbortScript()
    {
      return true;
    }

    private void ClearTcl()
    {
      NewCommand = string.Empty;
      SelectedCommand = null;
      // Both setters already re-check when their value changes; this call covers the case where
      // neither value changed.
      _sendTclCommand.RaiseCanExecuteChanged();
    }

    private Task ResetMainBoard()
    {
      // The adapter call runs inside a task started by StartNew, so the command gets a task to
      // await instead of the call itself.
      return Task.Factory.StartNew(() => _printerAdapter.Reset());
    }

    private Task AbortScript()
    {
      return Task.Factory.StartNew(() => _printerAdapter.AbortTclScript());
    }

    private Task SendTcl()
    {
      var command = GetCurrentCommand();

      // Uses the same emptiness test as CanSendTclCommand; no history entry is made and no task is
      // returned.
      if (string.IsNullOrEmpty(command))
        return null;

      var commandHistoryItem = new CommandHistoryItem(MessageFormat.Tcl, command, DateTime.Now);
      // The history entry is added and selected before the send starts, so it is recorded whatever
      // the adapter call later does. Selecting it also triggers a can-execute re-check.
      CommandHistory.Add(commandHistoryItem);
      SelectedCommand = commandHistoryItem;

      // command is captured by the closure, so editing NewCommand afterwards does not change what
      // this task sends.
      return Task.Factory.StartNew(() => SendValidatedData(command, MessageFormat.Tcl));
    }

    /// <summary>
    /// Routes by format; SendTcl passes only Tcl, and any format other than Tcl or Json is ignored.
    /// </summary>
    private void SendValidatedData(string data, MessageFormat dataFormat)
    {
      if (dataFormat == MessageFormat.Tcl)
      {
        Logger.Log(LogLevel.Info, "Sending tcl to board " + data);
        _printerAdapter.ExecuteTclScript(data);
      }
      else if (dataFormat == MessageFormat.Json)
      {
        Logger.Log(LogLevel.Info, "Sending json to board " + data);
        _printerAdapter.ExecuteJsonCommand(data);
      }
    }

    private void OnPrinterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "Status")
      {
        var logLevel = LogLevel.Error;
        Logger.Log(logLevel, $"PropertyChanged; PrinterStatus = {_printerAdapter?.Status}");
      }

      // An IsConnected change re-checks the three async commands on the dispatcher rather than on
      // the thread that raised the event.
      switch (e.PropertyName)
      {
        case "IsConnected":
          // Commands not yet created by the bindings are skipped; they read fresh state when
          // first created.
          RunOnDispatcher(() =>
          {
            _sendTclCommand?.RaiseCanExecuteChanged();
            _resetMainBoardCommand?.RaiseCanExecuteChanged();
            _abortScriptCommand?.RaiseCanExecuteChanged();
          }, System.Windows.Threading.DispatcherPriority.Normal);
          break;
      }
    }
  }
}
