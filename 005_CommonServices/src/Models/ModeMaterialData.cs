using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// Adds the linked print mode, material and waveform objects to the plain ID fields.
    /// </summary>
    public class ModeMaterialData : ModeMaterialDataOnly, IModeMaterialData
    {
        /// <summary>
        /// The printmode (e.g. HQ, SQ, etc.)
        /// </summary>
        public IPrintModeData PrintModeData { get; set; }

        /// <summary>
        /// The material
        /// </summary>
        public IMaterialData MaterialData { get; set; }

        /// <summary>
        /// The waveform
        /// </summary>
        public IWaveformData WaveformData { get; set; }
    }
}
