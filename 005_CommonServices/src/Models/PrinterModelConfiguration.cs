/*
 * Describes one printer model by its name, component counts and per-head enable flags.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class PrinterModelConfiguration : IPrinterModelConfiguration
    {
        #region IPrinterModelConfiguration Interface

        public string ModelName { get; set; }

        public int NumOfBays { get; set; }

        public int NumOfChannels { get; set; }

        /// <summary>
        /// Computed on each read, not stored: 2 bays with 4 channels give 8 material pumps.
        /// </summary>
        public int NumOfMaterialPumps => NumOfBays * NumOfChannels;

        public int NumOfWastePumps { get; set; }

        public int NumOfNozzles { get; set; }

        public int NumOfMaterialLoadCells { get; set; }

        public int NumOfWasteLoadCells { get; set; }

        public bool[] EnabledHeads { get; set; }

        #endregion
    }
}
