/*
 * A plain mutable container of roller, UV, fan, maintenance and print block settings, plus one
 * printhead temperature per channel, with a single-line text form.
 */
using System;
using Common.DataAccess.Interfaces;

namespace Common.DataAccess.Parameters
{
    public class DominatedParameters : IDominatedParameters
    {
        /// <param name="numChannels">Number of channels</param>
        public DominatedParameters(int numChannels)
        {
            // Zero or negative counts are rejected, so the array has at least one element; a count
            // of 6 gives six zeros.
            if (numChannels <= 0) throw new ArgumentOutOfRangeException(nameof(numChannels));
            PrintheadTempsMillidegC = new int[numChannels];
        }

        #region IDominatedParameters

        public float RollerSpeed { get; set; }
        public float UvIntensityFactor { get; set; }
        public float ModelCoolingFanDutyCycleFactor { get; set; }
        public float BuildChamberFanDutyCycleFactor { get; set; }
        public string InJobMaintenanceSequence { get; set; }
        public TimeSpan MaintSequenceInterval { get; set; }
        public int PrintBlockMillidegC { get; set; }

        /// <summary>
        /// Only the reference is read-only: callers fill the elements in place, and the length
        /// stays fixed.
        /// </summary>
        public int[] PrintheadTempsMillidegC { get; }

        #endregion

        public override string ToString()
        {
            // The interval prints as total seconds, so 90 s gives "90 sec"; temperatures are
            // joined with ", ".
            return $"RollerSpeed={RollerSpeed}, UVIntensityFactor={UvIntensityFactor}," +
                   $"ModelCoolingFanDutyCycleFactor={ModelCoolingFanDutyCycleFactor}, BuildChamberFanDutyCycleFactor={BuildChamberFanDutyCycleFactor}, " +
                   $" InJobMaintSeq={InJobMaintenanceSequence}, MaintSequenceInterval={MaintSequenceInterval.TotalSeconds} sec, " +
                   $" PrintBlockTemp={PrintBlockMillidegC}, PrintheadTemps=[{string.Join(", ", PrintheadTempsMillidegC)}]";
        }
    }
}
