/*
 * Holds material IDs: one expected ID per channel, sized by channelCount, and two preset arrays
 * fixed at six entries, all zero-filled, with LoadedMrwPreset starting at 0.
 */
using Common.Services.Interfaces;


namespace Common.Business.Models
{
    public class MrwPresetsConfiguration : IMrwPresetsConfiguration
    {

        public MrwPresetsConfiguration(uint channelCount)
        {
            ExpectedMaterialsIds = new int[channelCount];
            PresetsTrueDentMaterialIds = new int[6];
            PresetsTrueDentToughMaterialIds = new int[6];
            LoadedMrwPreset = 0;
        }

        public int LoadedMrwPreset { get; set; }

        public int[] ExpectedMaterialsIds { get; set; }

        public int[] PresetsTrueDentMaterialIds { get; set; }

        public int[] PresetsTrueDentToughMaterialIds { get; set; }

    }
}
