/*
 * Common state for docked panes: ContentId, Title, and the visible, active and closable flags.
 * Each property raises a change notification only when its value actually changes. CloseCommand
 * only raises CloseRequested, and subclasses decide what closing means, for example hiding the
 * pane.
 */
using System;
using System.Windows.Input;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.MVVM;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    public abstract class PaneViewModelBase : ViewModelBase, IPaneViewModel
    {
        #region Events

        /// <summary>
        /// Raised by CloseCommand with this pane as sender; the base class does not hide or remove
        /// anything itself.
        /// </summary>
        public event EventHandler? CloseRequested;

        #endregion

        #region Constructors

        protected PaneViewModelBase(string className, string contentId, string title)
            : base(className)
        {
            ContentId = contentId;
            // New panes start visible, while CanClose and IsActive start as false.
            IsVisible = true;
            Title = title;
        }

        #endregion

        #region Properties

        public bool CanClose
        {
            get => _canClose;
            set
            {
                if (value == _canClose) return;
                _canClose = value;
                NotifyPropertyChanged(() => CanClose);
            }
        }

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// </summary>
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new DelegateCommand(OnCloseRequested));

        public string ContentId
        {
            get => _contentId;
            set
            {
                if (value == _contentId) return;
                _contentId = value;
                NotifyPropertyChanged(() => ContentId);
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (value == _isVisible) return;
                _isVisible = value;
                NotifyPropertyChanged(() => IsVisible);
            }
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (value == _isActive) return;
                _isActive = value;
                NotifyPropertyChanged(() => IsActive);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (value == _title) return;
                _title = value;
                NotifyPropertyChanged(() => Title);
            }
        }

        #endregion

        #region Private Methods

        private void OnCloseRequested()
        {
            CloseRequested.RaiseEvent(this, EventArgs.Empty);
        }

        #endregion

        #region Fields

        private bool _canClose;
        private string _contentId;
        private bool _isVisible;
        private bool _isActive;
        private string _title;
        private ICommand? _closeCommand;

        #endregion
    }
}
