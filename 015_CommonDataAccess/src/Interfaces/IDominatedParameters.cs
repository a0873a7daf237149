using System;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// The values that depend on the current print mode and material, as set in ModeMaterial.
    /// </summary>
    public interface IDominatedParameters
    {
        /// <summary>
        /// Gets the current roller speed.
        /// </summary>
        float RollerSpeed { get; set; }

        /// <summary>
        /// Gets the current UV intensity factor.
        /// </summary>
        float UvIntensityFactor { get; set; }

        /// <summary>
        /// Gets the current model cooling fan duty cycle.
        /// </summary>
        float ModelCoolingFanDutyCycleFactor { get; set; }

        /// <summary>
        /// Gets the current build chamber fan duty cycle.
        /// </summary>
        float BuildChamberFanDutyCycleFactor { get; set; }

        /// <summary>
        /// Gets the current inter job maintenance mode.
        /// </summary>
        string InJobMaintenanceSequence { get; set; }

        /// <summary>
        /// Gets the current maint sequence interval.
        /// </summary>
        TimeSpan MaintSequenceInterval { get; set; }

        /// <summary>
        /// Gets the current PrintblockMillidegC.
        /// </summary>
        int PrintBlockMillidegC { get; set; }

        /// <summary>
        /// Gets the current printhead temperatures in millidegrees C.
        /// </summary>
        int[] PrintheadTempsMillidegC { get; }
    }

}
