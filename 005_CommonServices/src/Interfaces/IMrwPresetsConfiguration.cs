/*
 * A settable record of the loaded preset number and three id arrays: the expected materials and
 * the two preset material lists.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Material replacement presets.</summary>
    public interface IMrwPresetsConfiguration
    {
        Int32 LoadedMrwPreset { get; set; }
        Int32[] ExpectedMaterialsIds { get; set; }
        Int32[] PresetsTrueDentMaterialIds { get; set; }
        Int32[] PresetsTrueDentToughMaterialIds { get; set; }
    }
}
