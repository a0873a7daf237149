/*
 * Holds the settings for one print job as readonly fields filled by a single constructor, and
 * renders them all as one log line in ToString. FirstLayerPlatterPositionMicrons is the only value
 * that can change after construction, because it is a settable nullable property rather than a
 * readonly field. Array arguments are kept as passed, except the stop slices, which are copied.
 */
using Common.Utilities;
using System.Linq;

namespace Common.Hardware
{
    public class PrintJobData
    {
        public readonly string JobName;
        public readonly float PlatterSpeedRps;
        public readonly float RollerSpeedRps;
        public readonly float UvIntensityFactor;
        public readonly float ModelCoolingFanMinDutyFactor;
        public readonly float BuildChamberFanMinDutyFactor;
        public readonly int PrintBlockMillidegC;
        public readonly int[] PrintheadTempsMillidegC;
        public readonly float LayerHeightMicrons;
        public readonly float EncoderDivide;
        public readonly uint FiresPerRev;
        public readonly float StartHeightOffsetMicrons;
        public readonly float[] DropVolumePicoLiters;
        public readonly string[] ModelNames;
        public readonly string PrintMode;
        public readonly bool HasAirPixels;
        public readonly int[] StopSlices;


        /// <summary>
        /// Positional callers must follow this exact order: firstLayerPlatterPositionMicrons sits
        /// between firesPerRev and dropVolumesPl, and startHeightOffsetMicrons comes after
        /// printMode rather than beside the other micron values.
        /// </summary>
        public PrintJobData(string jobName, float platterSpeedRps, float rollerSpeedRps, float uvIntensityFactor,
            float modelCoolingFanMinDutyFactor, float buildChamberFanMinDutyFactor, int printBlockMillidegC,
            int[] printheadTempsMillidegC, float layerHeightMicrons, float encoderDivide, uint firesPerRev,
            float? firstLayerPlatterPositionMicrons, float[] dropVolumesPl, string[] modelNames, string printMode,
            float startHeightOffsetMicrons, bool hasAirPixels, int[] stopSlices)
        {
            JobName = jobName;
            PlatterSpeedRps = platterSpeedRps;
            RollerSpeedRps = rollerSpeedRps;
            UvIntensityFactor = uvIntensityFactor;
            ModelCoolingFanMinDutyFactor = modelCoolingFanMinDutyFactor;
            BuildChamberFanMinDutyFactor = buildChamberFanMinDutyFactor;
            PrintBlockMillidegC = printBlockMillidegC;
            // The printhead temperature, drop volume and model name arrays are stored by
            // reference, so later changes to the caller's arrays show up in this object.
            PrintheadTempsMillidegC = printheadTempsMillidegC;
            LayerHeightMicrons = layerHeightMicrons;
            EncoderDivide = encoderDivide;
            FiresPerRev = firesPerRev;
            FirstLayerPlatterPositionMicrons = firstLayerPlatterPositionMicrons;
            DropVolumePicoLiters = dropVolumesPl;
            ModelNames = modelNames;
            PrintMode = printMode;
            StartHeightOffsetMicrons = startHeightOffsetMicrons;
            HasAirPixels = hasAirPixels;
            // StopSlices alone gets its own copy via ToArray, so the caller's array can change
            // without affecting the job; a null argument stays null.
            StopSlices = stopSlices?.ToArray() ;
        }

        public float? FirstLayerPlatterPositionMicrons { get; set;  } 

        /// <summary>
        /// Joins every field into one line for logging; a null first-layer position prints as NA
        /// and a null StopSlices prints as an empty list [].
        /// </summary>
        public override string ToString()
        {
            return $"{JobName}" +
                $" Platter speed = {PlatterSpeedRps}, " +
                $"roller speed = {RollerSpeedRps}, " + 
                $"uv intensity factor = {UvIntensityFactor} " +
                $"model cooling fan min duty factor = {ModelCoolingFanMinDutyFactor}, " +
                $"build chamber fan min duty factor = {BuildChamberFanMinDutyFactor}, " +
                $"block millidegs c = {PrintBlockMillidegC} " +
                $"printhead temps millideg c = [{string.Join(", ", PrintheadTempsMillidegC)}] " +
                $"layer height = {LayerHeightMicrons} um " +
                $"encoder divide = {EncoderDivide}, " +
                $"fires per rev = {FiresPerRev}, " +
                $"first layer platter position = {FirstLayerPlatterPositionMicrons?.ToString() ?? "NA"} um, " +
                $"start height microns = {StartHeightOffsetMicrons}, " +
                $"DropVolumes = [{string.Join(", ", DropVolumePicoLiters)}], " +
                $"ModelNames = [{string.Join(", ", ModelNames)}], " +
                $"HasAirPixels = {HasAirPixels}, " +
                $"StopSlices = [{string.Join(", ", StopSlices ?? new int[0])}]";
            }
    }

}
