using System;
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// Mode and material settings without the linked objects; ModeMaterialData adds those.
    /// </summary>
    public class ModeMaterialDataOnly : IModeMaterialDataOnly
    {
        /// <summary>
        /// ID
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// The print mode 
        /// </summary>
        public int PrintModeId { get; set; }

        /// <summary>
        /// The material 
        /// </summary>
        public int MaterialId { get; set; }

        /// <summary>
        /// The VPP scale fact
        /// </summary>
        public float VppScaleFactor { get; set; }

        /// <summary>
        /// TDW for how
        /// </summary>
        public float TargetDropWeightForHow { get; set; }

        /// <summary>
        /// TDW for wet how
        /// </summary>
        public float TargetDropWeightForWetHow { get; set; }

        /// <summary>
        /// Maintenance sequence name if we run it.
        /// </summary>
        public string MaintSequenceName { get; set; }

        /// <summary>
        /// Maintenance sequence interval
        /// </summary>
        public TimeSpan MaintSequenceInterval { get; set; }

        /// <summary>
        /// The rpm for the roller
        /// </summary>
        public float RollerSpeed { get; set; }

        /// <summary>
        /// UV intensity factor
        /// </summary>
        public float UvIntensityFactor { get; set; }

        public float ModelCoolingFanDutyCycleFactor { get; set; }

        public float BuildChamberFanDutyCycleFactor { get; set; }

        /// <summary>
        /// Temperatures are in millidegrees, so 65000 means 65 degC.
        /// </summary>
        public int PrintblockMillidegC { get; set; }

        public int PrintheadChannelMillidegC { get; set; }

        /// <summary>
        /// Model fan duties set for one, two and three swaths.
        /// </summary>
        public int ModelFanDuty1Swath { get; set; }

        public int ModelFanDuty2Swath { get; set; }

        public int ModelFanDuty3Swath { get; set; }

        public int BuildMinFanDuty { get; set; }

        /// <summary>
        /// Six PWM channels, matching the six-channel default in CalibrationData.
        /// </summary>
        public int PWMCh0 { get; set; }

        public int PWMCh1 { get; set; }

        public int PWMCh2 { get; set; }

        public int PWMCh3 { get; set; }

        public int PWMCh4 { get; set; }

        public int PWMCh5 { get; set; }
    }
}
