/*
 * Recent tray entity with name, full path, printer type id, online printer id and references to
 * both machine kinds.
 */
using System;

namespace Common.DalWrapper
{
    public partial class RecentTray
    {
        public int Id { get; set; }
        public string TrayName { get; set; }
        public string TrayFullPath { get; set; }
        public int PrinterTypeId { get; set; }

        public string OnlinePrinterUniqueId { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime InsertDateTime { get; set; }

        public virtual OnlineMachine OnlineMachineData { get; set; }

        public virtual OfflineMachine OfflineMachineData { get; set; }
    }
}
