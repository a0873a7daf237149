using System;
using System.Diagnostics.CodeAnalysis;
using Common.Business.Interfaces.Models;
using Common.Hardware;

namespace Common.Business.Models
{
    /// <summary>
    ///     Holds all waste product that has been added to a channel and not yet drawn away by the curing system.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class WasteAccumulator : IWasteAccumulator
    {
        /// <summary>
        /// Guards DosageUnitsAccumulated so that Add and Draw cannot interleave their
        /// read-modify-write steps.
        /// </summary>
        private readonly object _sync;
        private readonly float _maxDosageUnitsPerShift;
        private readonly float _scaleFactor;

        /// <summary>
        ///     Creates a new instance of <see cref="WasteAccumulator" />.
        /// </summary>
        /// <param name="inlet">The inlet that the accumulator will do its work for.</param>
        /// <param name="offst">
        ///     The offset of the inlet in the array of sensor outputs.  This is used to determine the index of an accumulator in
        ///     a collection
        ///     of accumulators that have the same index as their sensor readings in an array of sensor readings.
        /// </param>
        /// <param name="maxDosageUnitsPerShift">
        ///     The maximum amount of dosage unit per shift.  This is used to limit the amount that
        ///     is reported by the <see cref="Draw" /> method.
        /// </param>
        /// <param name="scaleFactor">
        ///     Some waste inlets will have a scale factor that is applied with every change in
        ///     accumulation.
        /// </param>
        public WasteAccumulator(WasteInlet inlet, uint offst, float maxDosageUnitsPerShift, float scaleFactor)
        {
            // A cap of zero or less would make Draw return nothing or a negative amount, so it is
            // rejected here.
            if (maxDosageUnitsPerShift <= 0)
                throw new ArgumentOutOfRangeException(nameof(maxDosageUnitsPerShift));

            // The factor multiplies every Add. Zero would discard all waste, and a negative value
            // would turn additions into removals.
            if (scaleFactor <= 0)
                throw new ArgumentOutOfRangeException(nameof(scaleFactor));

            Inlet = inlet;
            Offset = offst;
            _maxDosageUnitsPerShift = maxDosageUnitsPerShift;
            _scaleFactor = scaleFactor;
            _sync = new object();
        }
        /// <summary>
        ///     The inlet that the accumulator does its work for.
        /// </summary>
        public WasteInlet Inlet { get; }

        /// <summary>
        ///     The offset of the inlet in the array of sensor outputs.  This is used to determine the index of an accumulator in
        ///     a collection
        ///     of accumulators that have the same index as their sensor readings in an array of sensor readings.
        /// </summary>
        public uint Offset { get; }

        /// <summary>
        ///     The amount of dosage unit that has been accumulated and not yet drawn off.
        /// </summary>
        public float DosageUnitsAccumulated { get; private set; }

        /// <summary>
        ///     Adds waste to the accumulator by specifying the amount of dosage unit that should be added to the total.
        /// </summary>
        /// <param name="dosageUnits">The dosage unit to add to the accumulator.</param>
        public void Add(float dosageUnits)
        {
            // += is a read then a write, so the lock keeps additions from concurrent callers from
            // being lost.
            lock (_sync)
            {
                // The scale factor is applied at add time, so the stored total is already scaled.
                // For example, 2 DU added with a factor of 1.5 stores 3.
                DosageUnitsAccumulated += (dosageUnits * _scaleFactor);
            }
        }

        /// <summary>
        ///     Draws the amount of dosage unit that has accumulated in this accumulator, limited to the maximum per shift,
        ///     and subtracts it from the accumulation counter.
        /// </summary>
        /// <returns>
        ///     The drawn amount of dosage unit, at most the maximum amount per shift.
        /// </returns>
        public float Draw()
        {
            // The same lock as Add, so the cap check and the subtraction see one consistent total.
            lock (_sync)
            {
                // Clamp to the per-shift cap. With 7 accumulated and a cap of 5, this returns 5
                // and leaves 2 for the next draw. An empty accumulator returns 0.
                var returnVal = DosageUnitsAccumulated > _maxDosageUnitsPerShift ? _maxDosageUnitsPerShift : DosageUnitsAccumulated;
                // The remainder is kept rather than cleared, so waste above the cap carries over
                // to later shifts.
                DosageUnitsAccumulated -= returnVal;

                return returnVal;
            }
        }
    }
}
