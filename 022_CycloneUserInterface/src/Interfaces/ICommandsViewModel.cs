using System;
using System.Windows.Input;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Publishes commands that are not associated with these logical branches for MVVM
/// </summary>
public interface ICommandsViewModel : IDisposable
{
    /// <summary>
    /// Saves any modified documents in the editor window - such as TCL scripts etc
    /// </summary>
    /// <returns>True if any dirty documents were saved</returns>
    bool SaveDirtyDocuments();
    /// <summary>
    /// Close any simulated GM/TMB windows
    /// </summary>
    /// <returns>true if any were closed</returns>
    bool CloseGmTmbSimulatedWindow();
    /// <summary>
    /// The printer-dependent commands, such as sending a document, need this to be true.
    /// </summary>
    bool PrinterIsConnected { get; }
    ICommand NewDocumentCommand { get; }
    ICommand OpenDocumentCommand { get; }
    ICommand SaveDocumentCommand { get; }
    ICommand SaveDocumentAsCommand { get; }
    ICommand SaveAllDocumentsCommand { get; }
    ICommand ResetErrorStateCommand { get; }
    /// <summary>
    /// Controls whether the error-reset menu item is shown.
    /// </summary>
    bool ErrorResetMenuVisible { get; }
    ICommand OpenLogFolderCommand { get; }
    /// <summary>
    /// Asynchronous because sending a document waits on communication with the printer.
    /// </summary>
    IAsyncCommand SendDocumentToPrinterCommand { get; }

    ICommand UpdateMaterialsCommand { get; }
    bool UpdateMaterialsMenuVisible { get; }
}
