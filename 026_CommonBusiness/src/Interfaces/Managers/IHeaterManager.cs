/*
 * Declares a disposable heater manager that also implements IEnabled and exposes heater readiness
 * as a HeatersReadyStatus, with property change notifications.
 */
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.JaldetiaPrinter;
using Common.Hardware.LowLevel;
using Common.Services.Interfaces;
using System;
using System.ComponentModel;

namespace Common.Business.Interfaces.Managers;

public interface IHeaterManager : IEnabled, INotifyPropertyChanged, IDisposable
{
    HeatersReadyStatus AreHeatersReady { get; }
}
