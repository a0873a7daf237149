/*
 * Base for output panes that each show one log type. It subscribes to the message logging adapter
 * for its LogType and appends each message to the logging control through the dispatcher. Dispose
 * removes the subscription.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.Business;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces.Controls;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Dock;
using Cyclone.UserInterface.Annotations;

namespace Cyclone.UserInterface.ViewModels
{
  class MessageLoggingViewModel : OutputViewModelBase, ILoggingViewModel
  {
    private readonly IMessageLoggingModelAdapter _messageLoggingAdapter;
    private readonly Common.Business.LogType _logType;

    /// <summary>
    /// Protected, so only derived panes construct it. The handler is registered last, after
    /// LoggingControl has been set.
    /// </summary>
    protected MessageLoggingViewModel(string className, string contentId, string title, ILoggingControl loggingControl, Common.Business.LogType logType)
      : base(className, contentId, title)
    {
      if (loggingControl == null)
        throw new ArgumentNullException(nameof(loggingControl));

      _messageLoggingAdapter = InterfaceRepository.Get<IMessageLoggingModelAdapter>() ?? throw new NullReferenceException(nameof(_messageLoggingAdapter));
      _logType = logType;

      LoggingControl = loggingControl;

      _messageLoggingAdapter.RegisterForMessageReadyEvent(_logType, OnMessageReady);
    }

    public ILoggingControl LoggingControl { get;}

    private void OnMessageReady(object sender, string message)
    {
      if (LoggingControl != null)
        RunOnDispatcherAsync(() => LoggingControl.AppendText(message), System.Windows.Threading.DispatcherPriority.Normal);
    }

    /// <summary>
    /// Declared with new, so it hides the base Dispose. A call through an OutputViewModelBase
    /// reference runs the base method, not this unsubscription.
    /// </summary>
    public new void Dispose()
    {
      _messageLoggingAdapter.UnregisterForMessageReadyEvent(_logType, OnMessageReady);
    }
  }
}
