/*
 * Relays TranslationManager.LanguageChanged to listeners through the WPF weak event pattern, so
 * the translation manager keeps no strong reference to them. AddListener and RemoveListener go
 * through CurrentManager, which is created and registered on first use and reused afterwards. The
 * WeakEventManager base calls StartListening when a source gets its first listener and
 * StopListening when it loses its last. OnLanguageChanged passes each raised event to
 * DeliverEvent, which calls ReceiveWeakEvent on the listeners still alive.
 */
using System;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.Translation
{
    internal class LanguageChangedEventManager : WeakEventManager
    {
        private static LanguageChangedEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(LanguageChangedEventManager);
                var manager = (LanguageChangedEventManager?)GetCurrentManager(managerType);
                if (manager == null)
                {
                    manager = new LanguageChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }
                return manager;
            }
        }

        public static void AddListener(TranslationManager source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(TranslationManager source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        private void OnLanguageChanged(object? sender, EventArgs e)
        {
            DeliverEvent(sender, e);
        }

        protected override void StartListening(object? source)
        {
            // The cast expects a TranslationManager, which holds because AddListener and
            // RemoveListener accept only that type as source.
            var translation = (TranslationManager) source;
            translation.LanguageChanged += OnLanguageChanged;
           
        }

        protected override void StopListening(object? source)
        {
            var translation = (TranslationManager)source;
            translation.LanguageChanged -= OnLanguageChanged;
        }
    }
}
