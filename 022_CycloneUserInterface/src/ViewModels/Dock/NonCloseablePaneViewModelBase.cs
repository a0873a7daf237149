/*
 * Base for panes that are hidden instead of closed. A close request from CloseCommand sets
 * IsVisible to false, and the view model stays alive, so the pane can be shown again.
 */
using System;
using Jaldetia.Common.Utilities.MVVM;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Jaldetia.Common.Utilities.Events;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    public abstract class NonCloseablePaneViewModelBase : PaneViewModelBase
    {
        protected NonCloseablePaneViewModelBase(string className, string contentId, string title) : base(className, contentId, title)
        {
            CloseRequested += OnCloseRequested;
        }
        
        private void OnCloseRequested(object? sender, EventArgs e)
        {
            IsVisible = false;
        }
    }
}
