/*
 * Extends the mode-material contract with settable print mode, material and waveform data.
 */
namespace Common.Services.Interfaces
{
    public interface IModeMaterialData : IModeMaterialDataOnly
    {
        IPrintModeData PrintModeData { get; set; }
        IMaterialData MaterialData { get; set; }
        IWaveformData WaveformData { get; set; }
    }
}
