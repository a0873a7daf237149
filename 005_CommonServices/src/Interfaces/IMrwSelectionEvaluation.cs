/*
 * A read-only result of evaluating a material selection. It holds selection-wide rejection causes
 * and per-cartridge ones, the waste capacity flag, a time estimate in seconds, and the preset id
 * arrays. It also has pairs of flags that say whether a mode (without flush, or partial) is
 * available and whether it is intended.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Evaluation of a material selection.</summary>
    public interface IMrwSelectionEvaluation
    {
        Boolean HowNeeded { get; }
        RejectionCause[] Rejections { get; }
        CartridgeRejectionInfo CartridgeRejections { get; }
        Boolean SufficientWasteCapacity { get; }
        Int32 TimeEstimateSec { get; }
        Boolean IntendedPresetsNeeded { get; }
        Int32[] TrueDentToughMaterialsIds { get; }
        Int32[] TrueDentMaterialsIds { get; }
        Int32[] ExpectedMaterialsIds { get; }
        Int32 LoadedMrwPreset { get; }
        Boolean IsTrueDentToughExists { get; }
        Boolean IsMrwWithoutFlushAvailable { get; }
        Boolean IntendedMrwWithoutFlush { get; }
        Boolean IsPartialMrwAvailable { get; }
        Boolean IntendedPartialMrw { get; }
    }
}
