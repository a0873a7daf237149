using System;
using System.Threading;
using System.Windows.Threading;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// The ViewModelBase class allows for common functionailty between all UI ViewModels.
    /// </summary>
    public abstract class ViewModelBase : ModelBase
    {
        /// <summary>
        /// Creates a ViewModelBase with a provided class name
        /// </summary>
        /// <param name="className">The name of the ViewModel</param>
        protected ViewModelBase(string className)
            : this(className, Dispatcher.CurrentDispatcher)
        {            
        }


        /// <summary>
        /// Creates a ViewModelBase with a provided class name and dispatcher
        /// </summary>
        /// <param name="className">The name of the ViewModel</param>
        /// <param name="dispatcher"></param>
        protected ViewModelBase(string className, Dispatcher dispatcher)
        {
            if (dispatcher == null)
                throw new ArgumentNullException("dispatcher");

            // Null is stored as an empty string, so ClassName is never null.
            ClassName = String.IsNullOrEmpty(className) ? string.Empty : className;
            Dispatcher = dispatcher;
        }
        
        protected string ClassName { get; private set; }
        /// <summary>
        /// Fixed at construction; the parameterless-dispatcher overload takes the constructing
        /// thread's dispatcher, so view models should be built on the UI thread.
        /// </summary>
        protected Dispatcher Dispatcher { get; private set; }

        #region Dispatcher Methods

        /// <summary>
        /// Runs an action on the UI dispatcher.
        /// </summary>
        /// <param name="action">Action to run</param>
        /// <param name="priority"></param>
        public void RunOnDispatcher(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            // On the owning thread the action runs synchronously before return; from any other
            // thread it is queued and the caller does not wait.
            if (Dispatcher == Dispatcher.CurrentDispatcher)
                // Running on the UI thread.
                action.Invoke();
            else
                // Dispatching on to the UI thread.
                Dispatcher.BeginInvoke(priority, action); 
        }

        /// <summary>
        /// Asynchronously invokes cancable operation on the UI thread.
        /// </summary>
        public void RunOnDispatcherAsync(Action action, CancellationToken cancelToken, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            // Always queued, even on the UI thread, so the action runs after the caller returns;
            // cancelling before it starts drops it.
            Dispatcher.InvokeAsync(action, priority, cancelToken);
        }

        /// <summary>
        /// Asynchronously invokes a operation on the UI thread.
        /// </summary>
        public void RunOnDispatcherAsync(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            Dispatcher.InvokeAsync(action, priority);
        }

        #endregion Dispatcher Methods

    }
}
