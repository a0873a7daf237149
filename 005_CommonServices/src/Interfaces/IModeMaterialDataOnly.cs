/*
 * Holds the settings of one print mode and material pair, including scale factors, target drop
 * weights, maintenance sequence and interval, roller speed, UV and fan factors, temperatures, fan
 * duties and PWM channel values.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Settings of one print mode and material pair.</summary>
    public interface IModeMaterialDataOnly
    {
        /// <summary>
        /// Id has a setter, but PrintModeId and MaterialId are get-only, so the pair cannot be
        /// changed through this interface.
        /// </summary>
        Int64 Id { get; set; }
        Int32 PrintModeId { get; }
        Int32 MaterialId { get; }
        Single VppScaleFactor { get; set; }
        Single TargetDropWeightForHow { get; set; }
        Single TargetDropWeightForWetHow { get; set; }
        String MaintSequenceName { get; set; }
        /// <summary>
        /// Held as a TimeSpan, so its unit is part of the value rather than implied by a number.
        /// </summary>
        TimeSpan MaintSequenceInterval { get; set; }
        Single RollerSpeed { get; set; }
        Single UvIntensityFactor { get; set; }
        Single ModelCoolingFanDutyCycleFactor { get; set; }
        Single BuildChamberFanDutyCycleFactor { get; set; }
        Int32 PrintblockMillidegC { get; set; }
        Int32 PrintheadChannelMillidegC { get; set; }
        Int32 ModelFanDuty1Swath { get; set; }
        Int32 ModelFanDuty2Swath { get; set; }
        Int32 ModelFanDuty3Swath { get; set; }
        Int32 BuildMinFanDuty { get; set; }
        Int32 PWMCh0 { get; set; }
        Int32 PWMCh1 { get; set; }
        Int32 PWMCh2 { get; set; }
        Int32 PWMCh3 { get; set; }
        Int32 PWMCh4 { get; set; }
        Int32 PWMCh5 { get; set; }
    }
}
