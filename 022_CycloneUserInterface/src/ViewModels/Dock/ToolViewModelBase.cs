/*
 * Base for tool panes that hide on close and can be disposed. Dispose() calls the virtual
 * Dispose(bool) with true, which does nothing here, so subclasses override it to release their
 * resources.
 */
using Cyclone.UserInterface.Interfaces.Dock;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    public abstract class ToolViewModelBase : NonCloseablePaneViewModelBase, IToolViewModel
    {
        #region Constructors



        protected ToolViewModelBase(string className, string contentId, string title)
            : base(className, contentId, title)
        {
        }

        #endregion

        public void Dispose()
        {
            Dispose(true);
        }

        #region Private & Protected Methods

        protected virtual void Dispose(bool disposing)
        {
            
        }

        #endregion
    }
}
