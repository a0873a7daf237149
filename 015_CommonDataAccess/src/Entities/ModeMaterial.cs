/*
 * Settings for one print mode and material pair, tied to a waveform by WaveformId. They cover the
 * maintenance sequence, fan, roller and UV factors, temperatures, drop weights and six PWM channel
 * values.
 */
using Common.Services.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Common.DataAccess.Entities
{
    public class ModeMaterial : Entity
    {
        public float VppScaleFactor { get; set; }

        public string MaintSequenceName { get; set; }

        public int MaintSequenceInterval { get; set; }

        public float RollerSpeed { get; set; }

        public float UvIntensityFactor { get; set; }

        public float ModelCoolingFanDutyCycleFactor { get; set; }

        public float BuildChamberFanDutyCycleFactor { get; set; }

        /// <summary>
        /// Temperatures are ints in millidegrees Celsius, so 45000 means 45.0 degrees C.
        /// </summary>
        public int PrintblockMillidegC { get; set; }

        public int PrintheadChannelMillidegC { get; set; }

        public int PrintModeId { get; set; }

        public int MaterialId { get; set; }

        public int WaveformId { get; set; }

        public float TargetDropWeightForHow { get; set; }

        public float TargetDropWeightForWetHow { get; set; }

        public int ModelFanDuty1Swath { get; set; }

        public int ModelFanDuty2Swath { get; set; }

        public int ModelFanDuty3Swath { get; set; }

        public int BuildMinFanDuty { get; set; }

        /// <summary>
        /// PWMCh0 to PWMCh5 are six separate columns rather than a collection, so a seventh channel
        /// would need a new property.
        /// </summary>
        public int PWMCh0 { get; set; }

        public int PWMCh1 { get; set; }

        public int PWMCh2 { get; set; }

        public int PWMCh3 { get; set; }

        public int PWMCh4 { get; set; }

        public int PWMCh5 { get; set; }
    }
}
