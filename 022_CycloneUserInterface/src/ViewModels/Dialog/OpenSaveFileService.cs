/*
 * Shows the standard open and save file dialogs and message boxes from configuration objects, so
 * callers never build the dialogs themselves. Each method copies its configuration onto a new
 * dialog and shows it modally. The outcome is returned as the chosen path or paths, as null when
 * the file dialog is cancelled, or as the MessageBoxResult.
 */
using System.Windows;
using Microsoft.Win32;
using Cyclone.UserInterface.Controls;
using Cyclone.UserInterface.Interfaces;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dialog
{
    public class OpenSaveFileService : IOpenSaveFileService
    {
        public string[]? ShowOpenFileDialog(OpenFileDialogConfiguration configuration)
        {
            var dialog = new OpenFileDialog
            {
                CheckFileExists = configuration.CheckFileExists,
                CheckPathExists = configuration.CheckPathExists,
                Filter = configuration.Filter,
                FilterIndex = configuration.FilterIndex,
                InitialDirectory = configuration.InitialDirectory,
                Multiselect = configuration.Multiselect,
                Title = configuration.Title
            };

            // ShowDialog returns bool?, so comparing with true treats both false and null as a
            // cancel.
            if (dialog.ShowDialog() == true)
            {
                // A single selection is wrapped in a one-element array, so callers get an array
                // whether or not Multiselect is set.
                return configuration.Multiselect ? dialog.FileNames : new[] { dialog.FileName };
            }

            return null;
        }

        public string? ShowSaveFileDialog(SaveFileDialogConfiguration configuration)
        {
            var dialog = new SaveFileDialog
            {
                AddExtension = configuration.AddExtension,
                DefaultExt = configuration.DefaultExt,
                InitialDirectory = configuration.InitialDirectory,
                OverwritePrompt = configuration.OverwritePrompt,
                Title = configuration.Title,
                ValidateNames = configuration.ValidateNames
            };

            if (dialog.ShowDialog() == true)
            {
                return dialog.FileName;
            }

            return null;
        }

        public MessageBoxResult ShowMessageBox(MessageBoxConfiguration configuration)
        {
            // With no Owner the message box has no parent window; otherwise it is shown as owned
            // by configuration.Owner.
            return configuration.Owner == null
                ? MessageBox.Show(configuration.Message, configuration.Title, configuration.Buttons,
                    configuration.Image, configuration.DefaultResult)
                : MessageBox.Show(configuration.Owner, configuration.Message, configuration.Title,
                    configuration.Buttons,
                    configuration.Image, configuration.DefaultResult);
        }
    }
}
