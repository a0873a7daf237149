/*
 * Tool pane over the command history, with a nullable selected entry, commands to resend or remove
 * that entry, and a settable sort order.
 */
using System.Windows.Input;
using Cyclone.Business;
using Cyclone.Business.Interfaces.Models;
using Cyclone.UserInterface.Interfaces.Dock;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Allows viewing of the command history
/// </summary>
public interface ICommandHistoryViewModel : IToolViewModel, IPaneViewModel
{
    ICommandHistory CommandHistory { get; }

    ICommandHistoryItem? SelectedCommand { get; set; }

    ICommand SendToPrinterCommand { get; }
    ICommand RemoveSelectedCommand { get; }

    CommandHistorySortType SortType { get; set; }
}
