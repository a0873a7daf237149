/*
 * Declares a receiver of the current alert list that also holds an IClearAlert used for clearing
 * alerts.
 */
using System.Collections.Generic;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Managers;

public interface IAlertSubscriber
{
    void UpdateAlerts(IEnumerable<IAlert> currentAlerts);

    IClearAlert Alerts { set; get; }
}
