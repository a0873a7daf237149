/*
 * Settings that OpenSaveFileService copies, property by property, onto an OpenFileDialog before
 * showing it; properties left unset keep their C# defaults (false, 0, null).
 */
using System.Windows;


// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dialog
{
    public class OpenFileDialogConfiguration
    {
        #region Properties

        public bool CheckFileExists { get; set; }
        public bool CheckPathExists { get; set; }
        public string? Filter { get; set; }
        public int FilterIndex { get; set; }
        public string? InitialDirectory { get; set; }
        public bool Multiselect { get; set; }
        public string? Title { get; set; }

        #endregion
    }
}
