/*
 * A read-only print block snapshot. It holds lists of level-sense thermistor counts, thresholds
 * and full flags, lists of heater temperatures and pump speeds, and two single temperatures in
 * degrees Celsius.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Print block heater, level sense and pump readings.</summary>
    public interface IPrintBlockData
    {
        IList<Int32> LevelSenseThermistorCounts { get; }
        IList<Int32> LevelSenseThermistorThreshold { get; }
        IList<Boolean> LevelSenseThermistorIsFull { get; }
        IList<Single> BlockHeaterTempsDegC { get; }
        IList<Single> PrintheadHeaterTempsDegC { get; }
        Single PreheaterTempDegC { get; }
        IList<Int32> PumpSpeedsSps { get; }
        Single LevelSenseMinBlockTempDegC { get; }
    }
}
