/*
 * Machine type entity with a TypeId, names, a supported version string and a tray path, plus the
 * fields inherited from ExtendedMachineData.
 */
using System.Collections.Generic;

namespace Common.DalWrapper
{
    public partial class OfflineMachine : ExtendedMachineData
    {
        /// <summary>
        /// All three related collections start empty, so a new instance can be populated without
        /// null checks.
        /// </summary>
        public OfflineMachine()
        {
            this.tblPreferences = new HashSet<Preference>();
            this.RecentTrays = new HashSet<RecentTray>();
            this.Views = new HashSet<View>();
        }

        public int TypeId { get; set; }
        public string TypeName { get; set; }
        public string SupportedInVersion { get; set; }
        public string DisplayName { get; set; }
        public string TrayPath { get; set; }

        public virtual ICollection<Preference> tblPreferences { get; set; }
        public virtual ICollection<RecentTray> RecentTrays { get; set; }
        public virtual ICollection<View> Views { get; set; }
    }
}
