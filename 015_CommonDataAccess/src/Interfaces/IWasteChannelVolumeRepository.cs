namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Waste volume of each channel, kept in a single row.
    /// </summary>
    public interface IWasteChannelVolumeRepository
    {
        double[] GetWasteChannelVolume();
        void SaveWasteChannelVolume(double[] wasteChannelVolumes);
    }
}
