/*
 * Exposes a read-only application state string with change notification and disposal.
 */
using System;
using System.ComponentModel;

namespace Cyclone.UserInterface.Interfaces;

public interface IApplicationStateViewModel : INotifyPropertyChanged, IDisposable
{
    string State { get; }
}
