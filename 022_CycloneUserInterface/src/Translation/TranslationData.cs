/*
 * Binding source for one translated string. Value asks TranslationManager.Instance for the key and
 * section on every read. When LanguageChangedEventManager delivers a language change,
 * PropertyChanged is raised for Value so bindings read it again. The constructor registers the
 * object as a listener, and Dispose removes that registration.
 */
using System;
using System.ComponentModel;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.Translation
{
    using System.ComponentModel;

    /// <summary>
    /// Notify binding instances about changes in language of the application
    /// </summary>
    internal class TranslationData : IWeakEventListener, INotifyPropertyChanged, IDisposable
    {
        public TranslationData(string key, string section)
        {
            _key = key;
            _section = section;

            LanguageChangedEventManager.AddListener(TranslationManager.Instance, this);
        }

        public void Dispose()
        {
            LanguageChangedEventManager.RemoveListener(TranslationManager.Instance, this);
        }

        public object Value => TranslationManager.Instance.Translate(_key, _section);

        public event PropertyChangedEventHandler? PropertyChanged;

        public bool ReceiveWeakEvent(Type managerType, object? sender, EventArgs e)
        {
            // Events from any other manager are not handled, and returning false reports this to
            // the caller.
            if (managerType == typeof(LanguageChangedEventManager))
            {
                OnLanguageChanged(sender, e);
                return true;
            }
            return false;
        }

        private void OnLanguageChanged(object? sender, EventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
        }

        private readonly string _key;
        private readonly string _section;
    }
}
