/*
 * Read-only sequence record giving a name, Guid, times, and a selected channel and head, plus a
 * settable string-pair payload.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Models
{
    public interface ISequenceMaintenanceData : IMaintenanceDataBase
    {
        string Name { get; }
        Guid Guid { get; }
        TimeSpan PrintTime { get; }
        TimeSpan SystemOnTime { get; }
        int SelectedChannel { get; }
        int SelectedHead { get; }

        Tuple<string, string> Payload { get; set; }

        /// <summary>
        /// Returns the payload as a list of displayable maintenance data items.
        /// </summary>
        IList<IMaintenanceDataBase> GetPayload();
    }
}
