/*
 * Maintenance record of a print job: its name, the material on each of six channels, and
 * optionally the recoverable job state. DisplayData renders this as a file-name line, a one-line
 * material list and, when a recoverable job is attached, a line of resume details.
 */
using System.Text;
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;

namespace Common.Business.Models
{
    public class PrintJobMaintenanceData : MaintenanceDataBase, IPrintJobMaintenanceData
    {
        private const string None = "None";

        /// <summary>
        /// Fills all six channel slots with "None" so every channel has an entry even when no
        /// material is supplied.
        /// </summary>
        public PrintJobMaintenanceData()
        {
            MaterialTypeUsed = new[] { None, None, None, None, None, None };
        }

        public PrintJobMaintenanceData(string name, string[] materialTypeUsed, RecoverablePrintJob recoverablePrintJob)
            : this()
        {
            Name = name;
            // Supplied names overwrite the slots in order, so a shorter array leaves its trailing
            // channels as "None". The array must hold at most six entries to fit the slots.
            if (materialTypeUsed != null && materialTypeUsed.Length > 0)
            {
                for (int i = 0; i < materialTypeUsed.Length; ++i)
                {
                    MaterialTypeUsed[i] = materialTypeUsed[i];
                }
            }
            RecoverablePrintJob = recoverablePrintJob;
        }

        /// <summary>
        /// Only Name is taken from the JSON. Materials stay at "None" and RecoverablePrintJob stays
        /// null.
        /// </summary>
        public PrintJobMaintenanceData(string json) 
            : this()
        {
            var printJobMaintenanceData = JsonConvert.DeserializeObject<PrintJobMaintenanceData>(json);
            Name = printJobMaintenanceData.Name;
        }

        public string Name { get; set; }
        public string[] MaterialTypeUsed { get; set; }

        public IRecoverablePrintJob RecoverablePrintJob { get; set; }

        public override string DisplayData
        {
            get
            {
                StringBuilder sBuilder = new StringBuilder();
                sBuilder.AppendLine($"File Name: {Name}");
                int count = 0;
                StringBuilder str = new StringBuilder();
                str.Append($"Materials Used: ");
                foreach (string s in MaterialTypeUsed)
                {
                    // Channels are numbered from 0 in array order, for example "Ch 0: X  Ch 1:
                    // None".
                    str.Append($"Ch {count++}: {s}  ");
                }
                sBuilder.Append(str);
                if (RecoverablePrintJob != null)
                {
                    // The source label depends on whether the recoverable job came from the studio
                    // rather than from a file.
                    string source = RecoverablePrintJob.IsStudioPrintJob ? "Eagle" : "File";
                    sBuilder.AppendLine();
                    sBuilder.Append($"Source: {source}   ");
                    sBuilder.Append($"   Last Slice: {RecoverablePrintJob.LastSlice}");
                    sBuilder.Append($"   Last Travel: {RecoverablePrintJob.LastTravelId}");
                    sBuilder.Append($"   Next Z-Axis: {RecoverablePrintJob.ZAxisPosition}");
                    sBuilder.Append($"   JobId: {RecoverablePrintJob.JobId}");
                }

                return sBuilder.ToString();
            }
        }

        public override string ToString()
        {
            if (RecoverablePrintJob == null) return "Name = " + Name + ", RecoverablePrintJob = null";
            return $"Name = {Name}, RecoverablePrintJob: {RecoverablePrintJob}";
        }
    }
}
