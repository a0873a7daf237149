/*
 * Main window view model contract: it exposes the window title and the document manager, tool
 * panes, commands, command history, hardware status, docking layout, menu, toolbar and application
 * state view models. It is IDisposable, so whoever holds it disposes it.
 */
using System;
using System.Collections.Generic;
using Cyclone.UserInterface.Interfaces.Dock;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Indicates the View Model used by the main application window
/// </summary>
public interface IAppViewModel : IDisposable
{
    string Title { get; }
    IDocumentManagerViewModel DocumentManagerViewModel { get; }

    IList<IToolViewModel> Tools { get; }

    ICommandsViewModel CommandsViewModel { get; }
    ICommandHistoryViewModel CommandHistoryViewModel { get; }
    IHardwareStatusViewModel HardwareStatusViewModel { get; }

    #region Tool Panes

    IDockLayoutViewModel DockLayoutViewModel { get; }

    #endregion
    IMenuViewModel MenuViewModel { get; }
    IMainToolbarViewModel ToolbarViewModel { get; }
    IApplicationStateViewModel ApplicationStateViewModel { get; }
}
