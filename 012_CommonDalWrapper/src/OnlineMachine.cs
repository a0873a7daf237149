/*
 * Printer entity with a unique-id string, host name and addresses, a DefaultComputer integer, a
 * sync flag and several version strings, plus the fields inherited from ExtendedMachineData.
 */
using System.Collections.Generic;

namespace Common.DalWrapper
{
    public partial class OnlineMachine : ExtendedMachineData
    {
        /// <summary>
        /// RecentTrays starts empty, so it is non-null on a new instance.
        /// </summary>
        public OnlineMachine()
        {
            this.RecentTrays = new HashSet<RecentTray>();
        }

        public string PrinterUniqueId { get; set; }
        public string HostName { get; set; }
        public string IP { get; set; }
        public string DisplayName { get; set; }
        public int DefaultComputer { get; set; }
        public bool SyncEnabled { get; set; }
        public virtual ICollection<RecentTray> RecentTrays { get; set; }
        public string ServiceVersionNumber { get; set; }
        public string EmbeddedSoftwareVersion { get; set; }
        public string EmbeddedIpAddress { get; set; }
        public string JmServerVersion { get; set; }
    }
}
