/*
 * Tracks whether the service station LED is on, notifying listeners only when the value changes,
 * and refreshes it from the enabled flag of a JSON token.
 */
using System.ComponentModel;
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// Whether the service station LED is on.
    /// </summary>
    public class SSLedStatus : ModelBase, ISSLedStatus
    {
        private bool _enabled;

        [Description("Service station LED is on (true/false)")]
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                NotifyPropertyChanged();
            }
        }

        public void Update(JToken ssLedToken)
        {
            // The explicit bool cast throws if the enabled member is missing or null.
            Enabled = (bool)ssLedToken[Json.Enabled];
        }
    }
}
