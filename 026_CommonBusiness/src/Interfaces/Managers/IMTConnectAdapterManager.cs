/*
 * Declares a disposable MTConnect adapter that also subscribes to alerts, registers for
 * notifications and with the printer, and reports connectivity info.
 */
using System;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Managers;

public interface IMTConnectAdapterManager : IDisposable, IAlertSubscriber
{
    void RegisterNotifications();
    void RegisterToPrinter();

    IConnectivityInfo GetConnectivityInfo();
}
