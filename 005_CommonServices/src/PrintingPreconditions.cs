/*
 * Bit flags for conditions checked before printing, grouped by bit range: channels in bits 0 to 5,
 * cleansers in 8 to 13, waste in 16 to 17 and doors and covers in 20 to 23; no member is 0.
 */
using System;

namespace Common.Services
{
    [Flags]
    public enum PrintingPreconditions
    {
        Channel0 = 1 << 0,
        Channel1 = 1 << 1,
        Channel2 = 1 << 2,
        Channel3 = 1 << 3,
        Channel4 = 1 << 4,
        Channel5 = 1 << 5,
        /// <summary>
        /// Cleanser n is Channel n shifted 8 bits, so Channel2 (4) lines up with Cleanser2 (1024).
        /// </summary>
        Cleanser0 = 1 << 8,
        Cleanser1 = 1 << 9,
        Cleanser2 = 1 << 10,
        Cleanser3 = 1 << 11,
        Cleanser4 = 1 << 12,
        Cleanser5 = 1 << 13,
        WasteInPlace = 1 << 16,
        WasteFull = 1 << 17,
        DoorOpen = 1 << 20,
        SsBucketOpen = 1 << 21,
        TopCoverOpen = 1 << 22,
        RollerBathNotInPlace = 1 << 23
    }
}
