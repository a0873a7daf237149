// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    /// <summary>
    /// Base for output panes; it inherits the hide-on-close behaviour and adds nothing of its own.
    /// </summary>
    public abstract class OutputViewModelBase : NonCloseablePaneViewModelBase
    {
        protected OutputViewModelBase(string className, string contentId, string title) : base(className, contentId, title)
        {
        }
    }
}
