/*
 * Disposable tool pane that exposes the ILoggingControl through which log text is appended and
 * shown.
 */
using Cyclone.UserInterface.Interfaces.Controls;
using Cyclone.UserInterface.Interfaces.Dock;
using System;

namespace Cyclone.UserInterface.Interfaces
{
    public interface ILoggingViewModel : IToolViewModel, IDisposable
    {
        ILoggingControl LoggingControl { get; }
    }
}
