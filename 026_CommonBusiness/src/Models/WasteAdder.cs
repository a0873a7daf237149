using Common.Business.Interfaces.Models;
using Common.Hardware;
using Jaldetia.Common.Utilities.Events;
using System;

namespace Common.Business.Models
{
    /// <summary>
    ///     Handles waste messages.
    /// </summary>
    public class WasteAdder : IWasteAdder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WasteAdder"/> class.
        /// </summary>
        /// <param name="inlet"></param>
        public WasteAdder(WasteInlet inlet)
        {
            // The inlet is stamped onto every WasteAddedEventArgs this adder raises, which lets
            // listeners tell inlets apart.
            Inlet = inlet;
        }

        /// <summary>
        /// Waste inlet
        /// </summary>
        public WasteInlet Inlet { get; private set; }

        /// <summary>
        ///     Adds the waste by raising <see cref="WasteAdded" />.
        /// </summary>
        /// <param name="volumeMl">The volume ml.</param>
        /// <param name="dosageUnits">The dose.</param>
        public void AddWaste(float volumeMl, float dosageUnits)
        {
            // Raised synchronously on the caller's thread. Volume and dosage are passed through
            // without being scaled or validated.
            WasteAdded.RaiseEvent(this, new WasteAddedEventArgs(Inlet, volumeMl, dosageUnits));
        }

        /// <summary>
        /// Triggered when waste added
        /// </summary>
        public event EventHandler<WasteAddedEventArgs> WasteAdded;
    }
}
