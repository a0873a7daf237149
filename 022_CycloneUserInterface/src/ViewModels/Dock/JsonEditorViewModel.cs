// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    /// <summary>
    /// Document view model for JSON files; like the base, it treats any non-empty text as sendable.
    /// </summary>
    internal class JsonEditorViewModel : DocumentViewModelBase
    {
        public JsonEditorViewModel(string filePath)
            : base("JsonEditorViewModel", DocumentType.Json, filePath)
        {

        }

        public override bool IsValidToSend(string? data)
        {
            return (!string.IsNullOrEmpty(data));
        }
    }
}
