// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    /// <summary>
    /// Document view model for Tcl scripts, created with DocumentType.Tcl; any non-empty text
    /// counts as sendable.
    /// </summary>
    internal class TclEditorViewModel : DocumentViewModelBase
    {
        public TclEditorViewModel(string filePath)
            : base("TclEditorViewModel", DocumentType.Tcl, filePath)
        {
        }

        public override bool IsValidToSend(string? data)
        {
            return (!string.IsNullOrEmpty(data));
        }
    }
}
