/*
 * Builds a snapshot of one print job for logging. The constructor copies the job name, slice
 * count, platter speed, bounding radii and start height from the job data and metadata. It then
 * reads per-head serial numbers, per-channel voltages and per-cartridge weight lines from the
 * parameter and material managers. ToString lays everything out as an indented multi-line block.
 * SliceToResume starts at 0 and stays writable after construction, as do StartHeightOffsetMicrons
 * and PrintJobId.
 */
using System;
using Common.Business.Interfaces.Managers;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Models
{
    public class PrintJobDataInfo
    {
        public readonly string JobName;
        public readonly int SliceTotal;
        public int SliceToResume;
        public float StartHeightOffsetMicrons;
        public readonly int NumOfSwaths;
        public readonly float PlatterSpeedRps;
        public readonly float BoundingRMin;
        public readonly float BoundingRMax;
        public readonly string[] PrintHeadSnInts;
        public readonly float[] PrintHeadVInts;
        public readonly string[] MaterialWeight;
        public uint PrintJobId;
        public readonly int PedestalCompletionSlice;
        //Consumable action code
        public readonly int ActionAfterPedestalCompleted;

        public PrintJobDataInfo(PrintJobData printJobData, 
            PrintJobMetadata printJobMetadata,
            IParameterManager parameterManager, 
            IPrinter printer, 
            IMaterialManager materialManager,
            IMachineConfiguration machineConfiguration,
            uint printJobId)
        {
            if (printJobData == null) throw new ArgumentNullException(nameof(printJobData));
            if (printer == null) throw new ArgumentNullException(nameof(printer));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));
            JobName = printJobData.JobName;
            PrintJobId = printJobId;
            SliceTotal = printJobMetadata.TotalSlices;
            PlatterSpeedRps = printJobData.PlatterSpeedRps;
            BoundingRMin = printJobMetadata.BoundingRMin;
            BoundingRMax = printJobMetadata.BoundingRMax;
            StartHeightOffsetMicrons = printJobData.StartHeightOffsetMicrons;
            SliceToResume = 0;
            PedestalCompletionSlice = printJobMetadata.PedestalCompletionSlice;
            ActionAfterPedestalCompleted = printJobMetadata.ActionAfterPedestalCompleted;
            //meterial data
            PrintHeadVInts = new float[materialManager.ChannelCount];
            MaterialWeight = new string[materialManager.CartridgeCount];
            int numHeads = machineConfiguration.NumberOfHeads;
            PrintHeadSnInts = new string[numHeads];
            // Only three programmed serial-number parameters exist, so at most three heads can be
            // described.
            ParameterIDs[] EUHeadIDs =
            {
                ParameterIDs.ProgrammedPrintHeadSN1, ParameterIDs.ProgrammedPrintHeadSN2,
                ParameterIDs.ProgrammedPrintHeadSN3
            };
            // Having exactly as many heads as IDs is accepted. More heads are logged as an error
            // and then rejected.
            if (EUHeadIDs.Length < numHeads)
            {
                Logger.Log(LogLevel.Error, $"Error: number of Heads ({numHeads}) is greater than maximum supported DB parameters ({EUHeadIDs.Length})");
                throw new ArgumentOutOfRangeException($"Number of Heads ({numHeads}) is greater than maximum supported DB parameters ({EUHeadIDs.Length})");
            }
            // Heads are aligned to the end of the ID list. With 2 heads the offset is 1, so head 0
            // reads SN2 and head 1 reads SN3. With 3 heads the offset is 0.
            var indexOffset = EUHeadIDs.Length - numHeads;
            for (int i = 0; i < numHeads; i++)
            {
                PrintHeadSnInts[i] = parameterManager.GetStringValue(EUHeadIDs[i + indexOffset]);
            }
            string mode = printJobData.PrintMode;
            // Each channel looks up the mode-specific data for the material expected on it. Its
            // voltage is that channel's calibrated Vpp scaled by the mode factor, for example 20 ×
            // 1.1 = 22.
            for (int i = 0; i < materialManager.ChannelCount; i++)
            {
                var modeMaterialData = parameterManager.GetModeMaterial(mode, materialManager.GetExpectedMaterialName(i));
                PrintHeadVInts[i] = modeMaterialData.WaveformData.CalibrationData.GetVpp(i)*modeMaterialData.VppScaleFactor;
            }
            // Builds one text line per cartridge, prefixed with the cartridge index, holding its
            // license name, calculated and net weight, load-cell reading and counter weight.
            for (int i = 0; i < materialManager.CartridgeCount; i++)
            {
                var cartridgeLoadInfo = materialManager.GetMaterialForCartridge(i).CartridgeInfo;
                MaterialWeight[i] =
                    $"{i} MaterialType = {cartridgeLoadInfo.LicenseName}" +
                    $" Weight={cartridgeLoadInfo.CalculatedWeightMg}, NetWeight={cartridgeLoadInfo.NetWeightMg}" +
                    $" LoadCell = {cartridgeLoadInfo.LoadCellAtoD} IDT = {cartridgeLoadInfo.WeightCounterMg}";
            }
            // The swath count comes from the parameter store, not from the job data.
            NumOfSwaths = parameterManager.GetIntegerValue(ParameterIDs.NumOfSwaths);
        }

        /// <summary>
        /// The arrays are flattened with string.Join, and the cartridge lines are joined with
        /// newline-tab so each sits on its own indented row.
        /// </summary>
        public override string ToString()
        {
            return $"\n\t\t Job name: {JobName} ID: {PrintJobId} Total slices: {SliceTotal}  BeginSlice: {SliceToResume} SwathsNum: {NumOfSwaths}\n"
                   + $"\t\t Platter speed = {PlatterSpeedRps}  " +
                   $"\t\t Bounding radius mm = [{BoundingRMin}, {BoundingRMax}]\n"  +
                     $"\t\t Start height microns = {StartHeightOffsetMicrons}\n" +
                   $"\t\t PH SN = [{string.Join(", ", PrintHeadSnInts)}]\n" +
                   $"\t\t PH Voltages = [{string.Join(", ", PrintHeadVInts)}]\n" 
                   + $"\t\t Material weight [cartridge]:\n\t\t{string.Join("\n\t\t",MaterialWeight)}";
        }
    }
}
