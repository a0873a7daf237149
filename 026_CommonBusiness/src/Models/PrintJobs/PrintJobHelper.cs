/*
 * Builds the PrintJobData that a print job needs from parameter and material settings. Both
 * CreatePrintJobData overloads follow the same path. Each channel takes its drop weight from its
 * mode material, falling back to the Unknown material, and divides it by the density of its
 * expected material. GetDominatedParameters then supplies roller, fan, UV and temperature values.
 * If those cannot be built, the result is null. The metadata overload works out platter speed and
 * fires per revolution from the print mode, while the other overload takes these motion values
 * from its caller.
 */
using System.Linq;
using Jaldetia.Common.Utilities.Logging;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Business.Interfaces.Managers;
using Common.Services;
using Common.Utilities;
using System.Collections.Generic;

namespace Common.Business.Models.PrintJobs
{
    public static class PrintJobHelper
    {
        /// <summary>
        /// Takes the job's geometry, models and mode from the metadata, and the print mode's DPI,
        /// fire frequency and layer height from the parameter manager. If the print mode is
        /// unknown, a warning is logged, DPI and fire speed stay 0 and layer thickness stays 0f,
        /// and the job is still built from those values. The method returns null only when the
        /// dominated parameters can't be built.
        /// </summary>
        public static PrintJobData CreatePrintJobData(IParameterManager parameterManager, IMaterialManager materialManager,
            PrintJobMetadata printJobMetadata,
            IMachineConfiguration machineConfiguration)
        {
            var jobId = printJobMetadata.JobId;
            var jobName = printJobMetadata.JobName;
            var boundingRMin = printJobMetadata.BoundingRMin;
            var boundingRMax = printJobMetadata.BoundingRMax;
            var modelNames = printJobMetadata.ModelNames;
            var printMode = printJobMetadata.PrintMode;
            var hasAirPixels = printJobMetadata.HasAirPixels;
            var stopSlices = printJobMetadata.StopSlices?.ToArray();

            var encoderDivide = parameterManager.GetFloatValue(ParameterIDs.EncoderMultiplier);
            // Nothing in this overload assigns this, so the job data it returns always has a null
            // first-layer platter position.
            float? platterPositionMicrons = null;

            int effectiveDpi = 0;
            int fireSpeed = 0;
            float layerThickness = 0f;

            // Holds one slot per material channel, in the same order as materialManager.Channels.
            // A channel whose mode material can't be found keeps 0.
            float[] dropVolumes = new float[materialManager.ChannelCount];
            for (int i = 0; i < materialManager.ChannelCount; i++)
            {
                dropVolumes[i] = 0;
            }

            var printModeParams = parameterManager.GetPrintMode(printMode);
            if (printModeParams != null)
            {
                effectiveDpi = printModeParams.TangentialDPI;
                fireSpeed = printModeParams.FireFrequency;
                layerThickness = printModeParams.LayerHeight;
            }
            else
            {
                Logger.Log(LogLevel.Warning, "printModeParams = null for printMode " + printMode);
            }

            // This channel order sets the index used for drop weights, densities and the
            // dominated-parameter lookup.
            var expectedMaterials = materialManager.Channels.Select(i => i.ExpectedMaterial).ToArray();

            for (int i = 0; i < materialManager.ChannelCount; i++)
            {
                // The lookup uses the mode plus the channel's expected material. On a miss, a
                // second lookup uses the material name Unknown, and the channel is left at 0 only
                // if that also misses.
                var modeMaterial = parameterManager.GetModeMaterial(printMode, expectedMaterials[i]);
                if (modeMaterial == null)
                {
                    Logger.Log(LogLevel.Warning, $"Couldn't find mode material for {printMode}-{expectedMaterials[i]}, will take parameters from Unknown");
                    modeMaterial = parameterManager.GetModeMaterial(printMode, "Unknown");
                }

                if (modeMaterial != null)
                    dropVolumes[i] = modeMaterial.WaveformData.CalibrationData.GetDropWeight(i);
                else
                    Logger.Log(LogLevel.Warning, $"Couldn't find mode material for {printMode}-{expectedMaterials[i]}, modeMaterial = null, will take parameters from Unknown");
            }

            // A null here aborts the whole build before any density work, and the caller gets null
            // instead of job data.
            var dominatedParams = GetDominatedParameters(parameterManager, materialManager, printMode, expectedMaterials, machineConfiguration);
            if (dominatedParams == null)
            {
                Logger.Log(LogLevel.Error, "No dominatedParams built for printMode " + printMode + ". Cannot build PrintJobData.");
                return null;
            }

            for (var i = 0; i < dropVolumes.Length; i++)
            {
                // Turns each weight into the volume that is logged below by dividing it by the
                // expected material's density. For example, a weight of 10 with density 1.25 gives
                // 8, and a channel left at 0 stays 0.
                dropVolumes[i] = dropVolumes[i] / parameterManager.GetMaterialById(materialManager.Channels[i].ExpectedMaterialId).Density;
            }

            Logger.Log(LogLevel.Info, $"jobId: {jobId}");
            Logger.Log(LogLevel.Info, "jobName: " + jobName);
            Logger.Log(LogLevel.Info, $"rollerSpeedRps: {dominatedParams.RollerSpeed}");
            Logger.Log(LogLevel.Info, $"modelCoolingFanFactor: {dominatedParams.ModelCoolingFanDutyCycleFactor}");
            Logger.Log(LogLevel.Info, $"buildCoolingFanFactor: {dominatedParams.BuildChamberFanDutyCycleFactor}");
            Logger.Log(LogLevel.Info, $"printBlockTemp: {dominatedParams.PrintBlockMillidegC}");
            Logger.Log(LogLevel.Info, $"encoderDivide: {encoderDivide}");
            Logger.Log(LogLevel.Info, $"firstLayerPlatterPosition: {platterPositionMicrons}");
            Logger.Log(LogLevel.Info, $"startHeightOffsetMicrons: {printJobMetadata.StartHeightOffsetMicrons}");
            Logger.Log(LogLevel.Info, $"effectiveDpi: {effectiveDpi}");
            Logger.Log(LogLevel.Info, $"maxFireRate: {fireSpeed}");
            Logger.Log(LogLevel.Info, $"boundingRMin: {boundingRMin}");
            Logger.Log(LogLevel.Info, $"boundingRMax: {boundingRMax}");
            Logger.Log(LogLevel.Info, "modelNames: " + string.Join(",", modelNames));
            Logger.Log(LogLevel.Info, "printmode: " + printMode);
            Logger.Log(LogLevel.Info, $"hasAirPixels: {hasAirPixels}");
            Logger.Log(LogLevel.Info, "stopSlices: " + string.Join(", ", stopSlices ?? new int[0]));

            // Fires per revolution come from the outer bounding radius and the effective DPI, and
            // platter speed comes from the fire frequency and those fires. With an unknown print
            // mode, both DPI and fire frequency are 0.
            var firesPerRev = PrinterCalculations.CalculateFiresPerRev(boundingRMax, effectiveDpi);
            var platterSpeedRps = PrinterCalculations.CalculatePlatterSpeedRps(fireSpeed, firesPerRev);
            Logger.Log(LogLevel.Info, $"Calculated FiresPerRev: {firesPerRev}");
            Logger.Log(LogLevel.Info, $"Calculated PlatterSpeedRps: {platterSpeedRps}");
            Logger.Log(LogLevel.Info, "Drop Volumes (pL): [" + string.Join(", ", dropVolumes) + "]");

            // Roller speed comes from the dominated parameters here, whereas the other overload
            // uses its own rollerSpeedRps argument.
            return new PrintJobData(jobName, platterSpeedRps, dominatedParams.RollerSpeed, dominatedParams.UvIntensityFactor, dominatedParams.ModelCoolingFanDutyCycleFactor,
                dominatedParams.BuildChamberFanDutyCycleFactor, dominatedParams.PrintBlockMillidegC, dominatedParams.PrintheadTempsMillidegC, layerThickness, encoderDivide, firesPerRev,
                platterPositionMicrons, dropVolumes, modelNames, printMode, printJobMetadata.StartHeightOffsetMicrons, hasAirPixels, stopSlices);
        }

        /// <summary>
        /// The caller supplies the motion values and the mode directly. Only drop volumes and
        /// dominated parameters, including printhead temperatures, are looked up here. The file
        /// path becomes the job name, the channels' expected materials are passed as the model
        /// names, air pixels are false and there are no stop slices.
        /// </summary>
        public static PrintJobData CreatePrintJobData(IParameterManager parameterManager, IMaterialManager materialManager, string printFilePath,
            float platterSpeedRps, float rollerSpeedRps, float layerThickness, float encoderDivide, uint firesPerRev,
            float? firstLayerPlatterPosition, float startHeightOffsetMicrons, string currentMode,
            IMachineConfiguration machineConfiguration)
        {
            float[] dropVolumes = new float[materialManager.ChannelCount];
            for (int i = 0; i < materialManager.ChannelCount; i++)
            {
                dropVolumes[i] = 0;
            }

            var expectedMaterials = materialManager.Channels.Select(i => i.ExpectedMaterial).ToArray();
            for (int i = 0; i < materialManager.ChannelCount; i++)
            {
                var modeMaterial = parameterManager.GetModeMaterial(currentMode, expectedMaterials[i]);
                if (modeMaterial == null)
                {
                    Logger.Log(LogLevel.Warning, $"Couldn't find mode material for {currentMode}-{expectedMaterials[i]}, will take parameters from Unknown");
                    modeMaterial = parameterManager.GetModeMaterial(currentMode, "Unknown");
                }

                if (modeMaterial != null)
                    dropVolumes[i] = modeMaterial.WaveformData.CalibrationData.GetDropWeight(i);
                else 
                    Logger.Log(LogLevel.Warning, $"Couldn't find mode material for {currentMode}-{expectedMaterials[i]}, modeMaterial = null, will take parameters from Unknown");
            }

            // Here the density division comes before the dominated-parameter check, so the volumes
            // are computed even when the check then returns null.
            for (var ch = 0; ch < dropVolumes.Length; ch++)
            {
                dropVolumes[ch] = dropVolumes[ch] / parameterManager.GetMaterialById(materialManager.Channels[ch].ExpectedMaterialId).Density;
            }

            var dominatedParams = GetDominatedParameters(parameterManager, materialManager, currentMode, expectedMaterials, machineConfiguration);
            if (dominatedParams == null)
            {
                Logger.Log(LogLevel.Error, "No dominatedParams built for printMode " + currentMode + ". Cannot build PrintJobData.");
                return null;
            }

            var atmPressureMin = parameterManager.GetFloatValue(ParameterIDs.AtmosphericPressureMin);
            var atmPressureMax = parameterManager.GetFloatValue(ParameterIDs.AtmosphericPressureMax);

            return new PrintJobData(printFilePath, platterSpeedRps, rollerSpeedRps, dominatedParams.UvIntensityFactor, dominatedParams.ModelCoolingFanDutyCycleFactor,
                dominatedParams.BuildChamberFanDutyCycleFactor, dominatedParams.PrintBlockMillidegC, dominatedParams.PrintheadTempsMillidegC, layerThickness, encoderDivide, firesPerRev,
                firstLayerPlatterPosition, dropVolumes, expectedMaterials, currentMode, startHeightOffsetMicrons, false, null);
        }

        /// <summary>
        /// Returns null when the material list length differs from the channel count. Otherwise it
        /// seeds defaults sized by the machine's channel count: every factor is 1 and the print
        /// block temperature comes from the Printblock_Temperature parameter. It passes these
        /// defaults to the parameter manager's lookup for the mode and materials, then writes each
        /// channel's mode-material printhead temperature into the result.
        /// </summary>
        private static IDominatedParameters GetDominatedParameters(IParameterManager parameterManager, IMaterialManager materialManager, string printmode, string[] allExpectedMaterials,
            IMachineConfiguration machineConfiguration)
        {
            if (allExpectedMaterials.Length != materialManager.ChannelCount)
            {
                Logger.Log(LogLevel.Error, $"allExpectedMaterials[].Length {allExpectedMaterials.Length} is not equal to number of channels {materialManager.ChannelCount}. Cannot build DominatedParameters.");
                return null;
            }

            var defaultDominatedParameters = new DataAccess.Parameters.DominatedParameters(machineConfiguration.NumberOfChannels)
            {
                RollerSpeed = 1f,
                UvIntensityFactor = 1f,
                ModelCoolingFanDutyCycleFactor = 1f,
                BuildChamberFanDutyCycleFactor = 1f,
                PrintBlockMillidegC = parameterManager.GetIntegerValue(ParameterIDs.Printblock_Temperature)
            };

            var dominatedParameters =
                parameterManager.GetDominatedParameters(printmode, allExpectedMaterials, defaultDominatedParameters);

            for (var ch = 0; ch < materialManager.ChannelCount; ch++)
            {
                var modeMaterial = parameterManager.GetModeMaterial(printmode, allExpectedMaterials[ch]);
                // Unlike the drop-weight loops, this has no Unknown fallback. A channel without an
                // exact mode material keeps whatever temperature the returned parameters hold, and
                // channels past the end of the temperature array are skipped.
                if (modeMaterial != null && ch < dominatedParameters.PrintheadTempsMillidegC.Length)
                {
                    dominatedParameters.PrintheadTempsMillidegC[ch] = modeMaterial.PrintheadChannelMillidegC;
                }
            }

            return dominatedParameters;
        }

        /// <summary>
        /// Maps an action code to its display text. Code 0, Standard Purge, is the only entry.
        /// </summary>
        public static Dictionary<int, string> ActionsAfterPedestalCompletedDictionary = new Dictionary<int, string>
        {
            { 0, "Standard Purge" }
        };
    }
}
