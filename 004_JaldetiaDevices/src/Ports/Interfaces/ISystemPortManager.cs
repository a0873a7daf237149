/*
 * Exposes lists of connected ports and COM ports, raises property-change notifications, and is
 * disposable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jaldetia.Devices.Ports.Interfaces;

public interface ISystemPortManager : IDisposable, INotifyPropertyChanged
{
    IList<PortInformation> ConnectedPorts   { get; }
    IList<PortInformation> ConnectedComPorts { get; }
}
