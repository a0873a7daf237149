using System;
using Common.Hardware;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Contract object that handles the adding of waste from an inlet.
    /// </summary>
    public interface IWasteAdder
    {
        /// <summary>
        /// The inlet this adder adds waste from.
        /// </summary>
        WasteInlet Inlet { get; }

        /// <summary>
        /// Adds the specified volume and dosage units.
        /// </summary>
        /// <param name="volumeMl">The volume added.</param>
        /// <param name="dosageUnits">The dosage units added.</param>
        void AddWaste(float volumeMl, float dosageUnits );

        /// <summary>
        /// Occurs when [waste added].
        /// </summary>
        event EventHandler<WasteAddedEventArgs> WasteAdded;
    }
}
