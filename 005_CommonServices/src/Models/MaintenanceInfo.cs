using System;

using Common.Services.Interfaces;
namespace Common.Services.Models
{
    /// <summary>
    /// Holds timing as DateTime but only exposes it as round-trip strings.
    /// </summary>
    public class MaintenanceInfo : IMaintenanceInfo
    {

        private DateTime _lastPerformed;
        private DateTime _dueAt;

        /// <summary>
        /// Lasting DateTime kinds are kept, so the "o" output includes an offset only for Local and
        /// a trailing Z only for Utc.
        /// </summary>
        public MaintenanceInfo(uint alert, string maintenaceSequence, DateTime lastPerformed, int lastDuration, DateTime dueAt)
        {
            Alert = alert;
            MaintenanceSequence = maintenaceSequence;
            _lastPerformed = lastPerformed;
            LastDuration = lastDuration;
            _dueAt = dueAt;
        }

        /// <summary>
        /// Alert for this information
        /// </summary>
        public uint Alert { get;  }

        /// <summary>
        /// Maintenance sequence
        /// </summary>
        public string MaintenanceSequence { get; }

        /// <summary>
        /// Last performed time in round-trip (o) format
        /// </summary>
        public string LastPerformed => _lastPerformed.ToString("o");

        /// <summary>
        /// Duration
        /// </summary>
        public int LastDuration { get; }

        /// <summary>
        /// Due time in round-trip (o) format
        /// </summary>
        public string DueAt => _dueAt.ToString("o");
    }
}
