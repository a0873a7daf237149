/*
 * Sequence maintenance record that holds block statuses and renders them as a heading with the
 * sequence name, followed by one line per status.
 */
using Common.Business.Interfaces.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace Common.Business.Models
{
    public class BlockStatusMaintenanceData : SequenceMaintenanceData, IBlockStatusMaintenanceData
    {
        public BlockStatusMaintenanceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime) : base(name, guid, printTime, systemOnTime)
        {
        }

        /// <summary>
        /// The constructor does not set this list, and DisplayData needs it to be non-null.
        /// </summary>
        public IList<IBlockStatusData> BlockStatuses { get; set; }

        public override string DisplayData
        {
            get
            {
                var message = new StringBuilder();

                message.Append($"{Name} Results");

                // Each status goes on a new line. For example, Name "X" with statuses 1 and 3
                // renders as "X Results", then "Status: 1", then "Status: 3".
                foreach (var status in BlockStatuses)
                {
                    var result = new StringBuilder();
                    result.AppendLine();
                    result.Append($"Status: {status.Status}");
                    message.Append(result);
                }

                return message.ToString();
            }
        }
    }
}
