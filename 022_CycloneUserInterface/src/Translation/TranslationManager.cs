using System;
using Jaldetia.Common.Utilities.Helpers;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.Translation
{
    /// <summary>
    /// Application-wide holder of the translation provider; listeners re-read their text when it
    /// changes.
    /// </summary>
    public class TranslationManager
    {
        private ITranslationProvider? _translationProvider;

        public static TranslationManager Instance { get; } = new TranslationManager();

        public event EventHandler? LanguageChanged;

        public ITranslationProvider? TranslationProvider
        {
            get => _translationProvider;
            set
            {
                _translationProvider = value;
                LanguageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the key itself until a provider is set.
        /// </summary>
        public object Translate(string key, string section)
        {
            return _translationProvider == null ? key : _translationProvider.Translate(key, section);
        }
    }
}
