using Common.Hardware;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Interface for an object that can accumulator cured waste dosage units.
    /// </summary>
    public interface IWasteAccumulator
    {
        /// <summary>
        /// The inlet the accumulator is connected to.
        /// </summary>
        WasteInlet Inlet { get; }

        /// <summary>
        /// The offset in the whole waste draw for the waste the accumulator will represent.
        /// </summary>
        uint Offset { get;  }

        /// <summary>
        /// The dosage units the accumulator currently holds.
        /// </summary>
        float DosageUnitsAccumulated { get;  }

        /// <summary>
        /// Adds dosage units to the accumulator, presuming they are from cured waste.
        /// </summary>
        /// <param name="dosageUnits">The dosage units to add.</param>
        void Add(float dosageUnits);

        /// <summary>
        /// Draws units from the accumulator and returns the number of units drawn.
        /// </summary>
        /// <returns>The number of dosage units drawn from the accumulator.</returns>
        float Draw();
    }
}
