/*
 * Door lock state: lock power and activity flags plus a per-door list, all settable, with change
 * notifications and updates from a JSON token.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface ISafety : IUpdatable<JToken>, INotifyPropertyChanged
    {
        bool LockPowered { get; set; }

        bool LockActive { get; set; }

        [Description("Lock/unlock status of each door")]
        IList<bool> Doors { get; set; }
    }
}
