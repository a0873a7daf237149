/*
 * Reports waste added at a WasteInlet, with VolumeMl and DosageUnits values; all three are fixed
 * at construction.
 */
using Common.Hardware;
using System;

namespace Common.Business
{
    public class WasteAddedEventArgs : EventArgs
    {
        public WasteAddedEventArgs(WasteInlet inlet, float volumeMl, float dosageUnits)
        {
            Inlet = inlet;
            VolumeMl = volumeMl;
            DosageUnits = dosageUnits;
        }

        public WasteInlet Inlet { get; private set; }
        public float VolumeMl { get; private set; }
        public float DosageUnits { get; private set; }
    }
}
