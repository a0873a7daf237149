namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Calculated waste volume, kept in a single row.
    /// </summary>
    public interface IWasteVolumeRepository
    {
        double GetWasteVolume();
        void SaveWasteVolume(double calculatedVolume);
    }
}
