// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dialog
{
    /// <summary>
    /// Settings that OpenSaveFileService copies onto a SaveFileDialog; unset properties keep their
    /// defaults, so OverwritePrompt and AddExtension stay false unless set.
    /// </summary>
    public class SaveFileDialogConfiguration
    {
        #region Properties

        public bool AddExtension { get; set; }
        public string? DefaultExt { get; set; }
        public string? InitialDirectory { get; set; }
        public bool OverwritePrompt { get; set; }
        public string? Title { get; set; }
        public bool ValidateNames { get; set; }

        #endregion
    }
}
