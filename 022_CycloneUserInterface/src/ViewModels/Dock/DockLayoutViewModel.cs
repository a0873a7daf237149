/*
 * Saves, restores and resets the AvalonDock layout, which is kept as XML in a file at a fixed
 * path. LoadLayoutCommand receives the DockingManager, stores it and deserializes the file into
 * it. During that, LoadContent matches each saved pane to a tool view model by ContentId or, when
 * the id names an existing file, reopens that file as a document. SaveLayoutCommand writes the XML
 * text it is given. ResetLayoutCommand overwrites the file with the embedded default layout and
 * loads it into the DockingManager stored by an earlier LoadLayout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Jaldetia.Common.Utilities.MVVM;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Wrappers;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout.Serialization;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    public class DockLayoutViewModel : IDockLayoutViewModel
    {
        public DockLayoutViewModel(IFileSystem fileSystem, IDocumentManagerViewModel documentManagerViewModel, IList<IToolViewModel> tools, string layoutFilePath)
        {
            if (fileSystem == null) throw new ArgumentNullException(nameof(fileSystem));
            if (documentManagerViewModel == null) throw new ArgumentNullException(nameof(documentManagerViewModel));
            if (tools == null) throw new ArgumentNullException(nameof(tools));
            if (string.IsNullOrEmpty(layoutFilePath)) throw new ArgumentException("layoutFilePath cannot be null or empty");

            _fileSystem = fileSystem;
            _documentManagerViewModel = documentManagerViewModel;
            _layoutFilePath = layoutFilePath;
            _tools = tools;
        }

        /// <summary>
        /// Each command is created on first read and reused afterwards.
        /// </summary>
        public ICommand LoadLayoutCommand => _loadLayoutCommand ?? (_loadLayoutCommand = new DelegateCommand<DockingManager>(LoadLayout));
        public ICommand ResetLayoutCommand => _resetLayoutCommand ?? (_resetLayoutCommand = new DelegateCommand(ResetLayout));
        public ICommand SaveLayoutCommand => _saveLayoutCommand ?? (_saveLayoutCommand = new DelegateCommand<string>(SaveLayout));

        private void ResetLayout()
        {
            OverwriteDockingFile();
            LoadLayout(_dockingManager);
        }

        private void SaveLayout(string? xmlLayout)
        {
            // Null or empty text is ignored, so the layout file is never overwritten with an empty
            // one.
            if (string.IsNullOrEmpty(xmlLayout)) return;
            _fileSystem.FileWriteAllText(_layoutFilePath, xmlLayout);
        }

        private void LoadLayout(DockingManager dockingManager)
        {
            _dockingManager = dockingManager;

            // Without a saved file the manager keeps the layout it already shows.
            if (!_fileSystem.FileExists(_layoutFilePath)) return;

            XmlLayoutSerializer serializer = new XmlLayoutSerializer(dockingManager);
            serializer.LayoutSerializationCallback += LoadContent;
            serializer.Deserialize(_layoutFilePath);
        }

        private void LoadContent(object? sender, LayoutSerializationCallbackEventArgs args)
        {
            // Setting Cancel drops that element from the restored layout, so panes without a
            // ContentId are always left out.
            if (string.IsNullOrWhiteSpace(args.Model.ContentId))
            {
                args.Cancel = true;
                return;
            }

            string contentId = args.Model.ContentId;
            // Tools are checked first, so a ContentId that matches a tool is never treated as a
            // file path.
            var tool = _tools.FirstOrDefault(toolViewModel => contentId.Equals(toolViewModel.ContentId));
            if (tool != null)
            {
                args.Content = tool;
                return;
            }

            // Document ContentIds are file paths (see DocumentViewModelBase.FilePath); ids
            // containing '*' and paths that no longer exist are dropped.
            if (!contentId.Contains("*")
                && _fileSystem.FileExists(contentId))
            {
                // Only one path is passed, so the first returned document is the one for this
                // pane.
                var document = _documentManagerViewModel.OpenDocuments(new List<string> { contentId })[0];
                args.Content = document;
                return;
            }
            args.Cancel = true;
        }

        private void OverwriteDockingFile()
        {
            var defaultLayout = LoadDefaultXml();
            _fileSystem.FileWriteAllText(_layoutFilePath, defaultLayout);
        }

        private static string? LoadDefaultXml()
        {
            // A manifest resource name is the default namespace followed by the folder path and
            // file name, so moving or renaming the file changes this string.
            var defaultLayoutDocumentStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyclone.UserInterface.Views.Resources.DefaultDockLayout.xml");
            if (defaultLayoutDocumentStream == null)
            {
                Logger.Log(LogLevel.Error, "Unable to load default layout resource file");
                return null;
            }

            using (var reader = new StreamReader(defaultLayoutDocumentStream))
            {
                return reader.ReadToEnd();
            }
        }

        private readonly string _layoutFilePath;
        private readonly IList<IToolViewModel> _tools;
        private readonly IFileSystem _fileSystem;
        private readonly IDocumentManagerViewModel _documentManagerViewModel;

        private ICommand? _loadLayoutCommand;
        private ICommand? _saveLayoutCommand;
        private ICommand? _resetLayoutCommand;

        /// <summary>
        /// Set by LoadLayout and reused by ResetLayout.
        /// </summary>
        private DockingManager? _dockingManager;
    }
}
