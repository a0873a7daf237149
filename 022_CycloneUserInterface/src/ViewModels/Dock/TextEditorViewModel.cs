/*
 * Document view model for plain text files whose content is never sendable: IsValidToSend returns
 * false for every input, including non-empty text.
 */
using Jaldetia.Common.Utilities.Logging;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    internal class TextEditorViewModel : DocumentViewModelBase
    {
        public TextEditorViewModel(string filePath)
            : base("TextEditorViewModel", DocumentType.Text, filePath)
        {

        }

        public override bool IsValidToSend(string? data)
        {
            return false;
        }

    }
}
