/*
 * Presents a command history to the view and lets the user resend or remove a selected entry. The
 * constructor fetches the printer adapter from InterfaceRepository and listens for its connection
 * changes. Those changes, along with selection changes, re-evaluate whether the two commands may
 * run. Resending runs on a background task. The entry's text goes to the adapter as TCL or JSON
 * according to its format, and a copy of the entry is then appended to the history.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;
using Cyclone.Business.Interfaces.Models;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Dock;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Cyclone.Business;
using Cyclone.Business.Models;
using System.Threading.Tasks;

namespace Cyclone.UserInterface.ViewModels
{
	internal class CommandHistoryViewModel : ToolViewModelBase, ICommandHistoryViewModel
	{
		#region Fields

		private IPrinterAdapter _printerAdapter;
		private IDelegateCommand _removeSelectedCommand;
		private ICommandHistoryItem _selectedCommand;
		private IDelegateCommand _sendToPrinterCommand;

		#endregion

		#region  Constructors

		public CommandHistoryViewModel(ICommandHistory commandHistory)
			: base("CommandHistoryViewModel", "CommandHistory", "Command History")
		{
			// The adapter comes from the repository rather than from the parameter list, and
			// construction fails if none is registered.
			_printerAdapter = InterfaceRepository.Get<IPrinterAdapter>();
			if (_printerAdapter == null)
				throw new NullReferenceException("_printerAdapter");

			if (commandHistory == null)
				throw new ArgumentNullException("commandHistory");

			_printerAdapter.PropertyChanged += PrinterControlPropertyChanged;
			CommandHistory = commandHistory;
		}

		#endregion

		public ICommandHistory CommandHistory { get; private set; }

		public ICommandHistoryItem SelectedCommand
		{
			get { return _selectedCommand; }
			set
			{
				// A non-null value equal to the current selection is ignored, but assigning null
				// always falls through and re-raises the notifications. Both commands are
				// refreshed because each command's CanExecute depends on the selection.
				if (value != null && value.Equals(_selectedCommand)) return;
				_selectedCommand = value;
				NotifyPropertyChanged("", "SelectedCommand");
				_sendToPrinterCommand.RaiseCanExecuteChanged();
				_removeSelectedCommand.RaiseCanExecuteChanged();
			}
		}

		#region Commands

		
		public ICommand SendToPrinterCommand
		{
			get
			{
				    return
					_sendToPrinterCommand
					?? (_sendToPrinterCommand = new DelegateCommand(SendToPrinter, CanSendToPrinter));

			}
		}

		public ICommand RemoveSelectedCommand
		{
			get
			{
				    return
					_removeSelectedCommand
					?? (_removeSelectedCommand = new DelegateCommand(RemoveSelected, CanRemoveSelected));

			}
		}

		private bool CanRemoveSelected(object obj)
		{
			return (_selectedCommand != null);
		}

		private void RemoveSelected()
		{
			if (SelectedCommand == null) return;

			CommandHistory.Remove(SelectedCommand);
		}

		private bool CanSendToPrinter(object obj)
		{
			return _printerAdapter.IsConnected && SelectedCommand != null;
		}

		private void SendToPrinter()
		{
			// The send runs off the UI thread, and SelectedCommand is read when the task runs
			// rather than when the command is invoked.
			Task.Factory.StartNew(()=> SendCommandToPrinter(SelectedCommand));
		}

		#endregion

		public IEnumerable<ValueDescription> SortTypes { get { return EnumHelper.GetEnumBinding<CommandHistorySortType>(); } }

		public CommandHistorySortType SortType
		{
			get { return CommandHistory.SortType;}
			set { CommandHistory.SortType = value; }
		}


		#region Callbacks

		private void PrinterControlPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only connection changes matter here, because CanSendToPrinter reads IsConnected. The
			// refresh is posted through the dispatcher so that the command is re-queried on the UI
			// side.
			if (e.PropertyName == "IsConnected")
			{
				RunOnDispatcher(() => _sendToPrinterCommand?.RaiseCanExecuteChanged(), DispatcherPriority.Normal);
			}
		}

		#endregion

		#region Private Methods

		private void SendCommandToPrinter(ICommandHistoryItem command)
		{
			if (command.Format == MessageFormat.Tcl)
			{
				var data = command.Command;
				Logger.Log(LogLevel.Info, "Sending tcl to board " + data);
				_printerAdapter.ExecuteTclScript(data);
			}
			else if (command.Format == MessageFormat.Json)
			{
				var data = command.Command;
				Logger.Log(LogLevel.Info, "Sending json to board " + data);
				_printerAdapter.ExecuteJsonCommand(data);
			}

            // The entry is appended again with its original format, text and timestamp, even when
            // its format is neither TCL nor JSON and nothing was sent.
            CommandHistory.Add(new CommandHistoryItem(command.Format, command.Command, command.Timestamp));
		}
		
		#endregion

		/// <summary>
		/// Unsubscribes from events and releases resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the adapter subscription is released, because the adapter's event would
			// otherwise keep this view model reachable.
			if (disposing)
			{
				if (_printerAdapter != null)
				{
					_printerAdapter.PropertyChanged -= PrinterControlPropertyChanged;
				}
			}
		}
	}
}
