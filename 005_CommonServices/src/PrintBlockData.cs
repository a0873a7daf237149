/*
 * Print block readings: per-entry level-sense thermistor counts, thresholds and full flags, block
 * and print head heater temperatures, and pump speeds. It also holds a single preheater
 * temperature and a minimum block temperature for level sensing.
 */
using System.Collections.Generic;

using Common.Services.Interfaces;

namespace Common.Services
{
    public class PrintBlockData : IPrintBlockData
    {
        /// <summary>
        /// Each list is null until assigned, and nothing keeps the level-sense lists the same
        /// length.
        /// </summary>
        public IList<int> LevelSenseThermistorCounts { get; set; }
        public IList<int> LevelSenseThermistorThreshold { get; set; }
        public IList<bool> LevelSenseThermistorIsFull { get; set; }
        public IList<float> BlockHeaterTempsDegC { get; set; }
        public IList<float> PrintheadHeaterTempsDegC { get; set; }
        public float PreheaterTempDegC { get; set; }
        public IList<int> PumpSpeedsSps { get; set; }
        public float LevelSenseMinBlockTempDegC { get; set; }
    }
}
