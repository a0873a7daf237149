/*
 * Converts between printer units and derives fires per revolution and the platter speed from them.
 * For example, radius 50 mm at 600 dpi gives circumference 314.16 mm × 23.62 dots/mm = 7421.08,
 * truncated to 7421 fires.
 */
using System;

namespace Common.Utilities
{
    public class PrinterCalculations
    {
        private const  float MillimetersPerInch = 25.4f;

        public static UInt32 CalculateFiresPerRev(float boundingRadiusMm, float effectiveDpi)
        {
            var boundingCircumMm = boundingRadiusMm * 2 * Math.PI;
            var firesPerRev = (UInt32)(boundingCircumMm * (effectiveDpi / MillimetersPerInch));

            return firesPerRev;
        }

        public static float CalculatePlatterSpeedRps(float maxFireRate, UInt32 firesPerRev)
        {
            // Zero fires per revolution is rejected, since the speed is the fire rate divided by
            // it.
            if (firesPerRev == 0) throw new ArgumentOutOfRangeException("firesPerRev");

            var platterSpeedRps = maxFireRate / firesPerRev;

            return platterSpeedRps;
        }


        public static float DegreesToRadians(float degrees)
        {
            return degrees * (float)(Math.PI / 180);
        }

        public static float MillimetersToMicrons(float millimeters)
        {
            return millimeters * 1000;
        }
        public static float MicronsToMillimeters(float microns)
        {
            return microns / 1000;
        }
    }
}
