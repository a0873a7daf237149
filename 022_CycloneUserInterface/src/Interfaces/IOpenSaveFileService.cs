/*
 * Shows open file, save file and message box dialogs, each set up by a configuration object; open
 * returns an array of paths, save returns a single path.
 */
using Cyclone.UserInterface.Controls;
using Cyclone.UserInterface.ViewModels.Dialog;
using System.Windows;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IOpenSaveFileService
    {
        string[] ShowOpenFileDialog(OpenFileDialogConfiguration configuration);

        string ShowSaveFileDialog(SaveFileDialogConfiguration configuration);

        MessageBoxResult ShowMessageBox(MessageBoxConfiguration configuration);
    }
}
