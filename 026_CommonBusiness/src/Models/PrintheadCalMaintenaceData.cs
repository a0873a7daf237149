/*
 * Holds last-calibration figures for three printhead slots, each with a pair of values for seconds
 * printing and microlitres printed. The slot constructor builds all three entries with zero pairs
 * and then fills the given slot. The JSON constructor copies the whole array from a deserialized
 * instance.
 */
using Common.Business.Interfaces.Models;
using Newtonsoft.Json;
using System;

namespace Common.Business.Models
{
    public class PrintheadCalMaintenanceData : MaintenanceDataBase, IPrintheadCalMaintenanceData
    {
        private const int Slots = 3;
        public PrintheadCalMaintenanceData()
        { }

        public PrintheadCalMaintenanceData(int slot, Tuple<uint, uint> lastCalSecondsPrinting,
            Tuple<uint, uint> lastCalMicrolitresPrinted)
        {
            // Slot must be 0, 1 or 2 to index the three entries; a value above 2 throws
            // ArgumentOutOfRangeException.
            if (slot > 2)
                throw new ArgumentOutOfRangeException(nameof(slot));
            // The array is always null at this point in the constructor, so the other two slots
            // keep (0, 0) pairs; for example, slot 1 leaves slots 0 and 2 zeroed.
            if (PrintheadLastCalData == null)
            {
                PrintheadLastCalData = new PrintheadLastCalData[Slots];
                var tuple = new Tuple<uint, uint>(0, 0);
                for (var i = 0; i < PrintheadLastCalData.Length; i++)
                {
                    PrintheadLastCalData[i] = new PrintheadLastCalData(i, tuple, tuple);
                }
            }

            PrintheadLastCalData[slot].LastCalSecondsPrinting = lastCalSecondsPrinting;
            PrintheadLastCalData[slot].LastCalMicrolitresPrinted = lastCalMicrolitresPrinted; 
        }

        public PrintheadCalMaintenanceData(string json)
        {
            PrintheadCalMaintenanceData task =
                JsonConvert.DeserializeObject<PrintheadCalMaintenanceData>(json);
            PrintheadLastCalData = task.PrintheadLastCalData;
        }

        public PrintheadLastCalData[] PrintheadLastCalData  { get; set; }
    }

    public class PrintheadLastCalData
    {
        public PrintheadLastCalData(int slot, Tuple<uint, uint> lastCalSecondsPrinting,
            Tuple<uint, uint> lastCalMicrolitresPrinted)
        {
            Slot = slot; 
            LastCalSecondsPrinting = lastCalSecondsPrinting;
            LastCalMicrolitresPrinted = lastCalMicrolitresPrinted;
        }

        public int Slot { get; set; }

        public Tuple<uint, uint> LastCalSecondsPrinting { get; set; }

        public Tuple<uint, uint> LastCalMicrolitresPrinted { get; set; }
    }
}
