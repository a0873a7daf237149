/*
 * AppViewModel gathers the main window's child view models, all passed to the constructor, and
 * exposes them as properties for the view to bind to. Dispose releases the tools, the toolbar and
 * the command view model. It also acts as a drag-and-drop target for files. DragOver offers a copy
 * when any dragged path ends in ".json" or ".tcl", and Drop passes only those paths on to the
 * document manager.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.ViewModels.Dock;
using Cyclone.Utilities.Extensions;
using GongSolutions.Wpf.DragDrop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// View model for the app view
    /// </summary>
    public class AppViewModel : ViewModelBase, IAppViewModel, IDropTarget
    {
        /// <summary>
        /// Construct an instance of <see cref="AppViewModel"/>
        /// </summary>
        /// <param name="versionString">Application title</param>
        /// <param name="commandHistory">Command history</param>
        /// <param name="commands">Commands executed</param>
        /// <param name="dockLayout">Settings for the layout</param>
        /// <param name="hardwareStatus">Status of the hardware</param>
        /// <param name="menu">Menu</param>
        /// <param name="mainToolbar">Main toolbar</param>
        /// <param name="documentManager">Manages documents</param>
        /// <param name="applicationState">Application state</param>
        /// <param name="tools">List of all tools available</param>
        public AppViewModel(string versionString,
            ICommandHistoryViewModel commandHistory,
            ICommandsViewModel commands,
            IDockLayoutViewModel dockLayout,
            IHardwareStatusViewModel hardwareStatus,
            IMenuViewModel menu,
            IMainToolbarViewModel mainToolbar,
            IDocumentManagerViewModel documentManager,
            IApplicationStateViewModel applicationState,
            IList<IToolViewModel> tools)
            : base("LayoutViewModel")
        {
            // An empty version string is rejected as well as null, and both cases raise
            // ArgumentNullException.
            if (string.IsNullOrEmpty(versionString))
                throw new ArgumentNullException(nameof(versionString));
            if (commandHistory == null)
                throw new ArgumentNullException(nameof(commandHistory));
            if (commands == null)
                throw new ArgumentNullException(nameof(commands));
            if (dockLayout == null)
                throw new ArgumentNullException(nameof(dockLayout));
            if (hardwareStatus == null)
                throw new ArgumentNullException(nameof(hardwareStatus));
            if (menu == null)
                throw new ArgumentNullException(nameof(menu));
            if (mainToolbar == null)
                throw new ArgumentNullException(nameof(mainToolbar));
            if (documentManager == null)
                throw new ArgumentNullException(nameof(documentManager));
            if (applicationState == null)
                throw new ArgumentNullException(nameof(applicationState));
            if (tools == null)
                throw new ArgumentNullException(nameof(tools));

            // The version string is used unchanged as the window title.
            Title = versionString;
            CommandHistoryViewModel = commandHistory;
            CommandsViewModel = commands;
            DockLayoutViewModel = dockLayout;
            HardwareStatusViewModel = hardwareStatus;
            MenuViewModel = menu;
            ToolbarViewModel = mainToolbar;
            DocumentManagerViewModel = documentManager;
            ApplicationStateViewModel = applicationState;
            Tools = tools;
        }

        /// <inheritdoc/>
        public string Title { get; }

        /// <inheritdoc/>
        public ICommandHistoryViewModel CommandHistoryViewModel { get; }

        /// <inheritdoc/>
        public ICommandsViewModel CommandsViewModel { get; private set; }

        /// <inheritdoc/>
        public IMenuViewModel MenuViewModel { get; }

        /// <inheritdoc/>
        public IMainToolbarViewModel ToolbarViewModel { get; private set; }

        /// <inheritdoc/>
        public IDocumentManagerViewModel DocumentManagerViewModel { get; }

        /// <inheritdoc/>
        public IApplicationStateViewModel ApplicationStateViewModel { get; }

        /// <inheritdoc/>
        public IDockLayoutViewModel DockLayoutViewModel { get; }

        /// <inheritdoc/>
        public IHardwareStatusViewModel HardwareStatusViewModel { get; }

        /// <inheritdoc/>
        public IList<IToolViewModel> Tools { get; set; }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Every tool in the list is disposed, but the list itself is kept, so calling Dispose
            // a second time disposes each tool again.
            foreach (var tool in Tools)
            {
                tool.Dispose();
            }

            if (ToolbarViewModel != null)
            {
                // The toolbar and commands references are set to null after disposal, so a
                // repeated Dispose skips them.
                ToolbarViewModel.Dispose();
                ToolbarViewModel = null;
            }

            if (CommandsViewModel != null)
            {
                CommandsViewModel.Dispose();
                CommandsViewModel = null;
            }
        }

        void IDropTarget.DragOver(IDropInfo dropInfo)
        {
            // The drag data is cast directly to DataObject, so any other data type throws
            // InvalidCastException here.
            var files = ((DataObject)dropInfo.Data).GetFileDropList().Cast<string>();
            // A single matching file is enough to allow a copy. For example, dragging "a.tcl"
            // together with "b.txt" gives Copy, while dragging "b.txt" alone gives None.
            dropInfo.Effects = files.Any(item =>
            {
                var extension = Path.GetExtension(item);
                // The comparison is ordinal and case-sensitive, so ".JSON" or ".Tcl" do not match.
                // A path with no extension yields an empty string, which also fails the check.
                return extension != null && (extension.Equals(".json") || extension.Equals(".tcl"));
            }) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        void IDropTarget.Drop(IDropInfo dropInfo)
        {
            var files = ((DataObject)dropInfo.Data).GetFileDropList().Cast<string>();
            // This applies the same extension filter as DragOver, so the two methods must be
            // changed together. Unsupported files in a mixed drop are silently dropped from the
            // list.
            var filePaths = files
                .Select(item => new { item, extension = Path.GetExtension(item) })
                .Where(a => a.extension != null && (a.extension.Equals(".json") || a.extension.Equals(".tcl")))
                .Select(a => a.item)
                .ToList();

            // All accepted paths go to the document manager in a single call, in the order they
            // were dropped. The list may be empty if no file matched.
            DocumentManagerViewModel.OpenDocuments(filePaths);
        }
    }
}
