namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// How much material one cartridge name and batch supplied.
    /// </summary>
    public interface ICartridgeBatchInfo
    {
        /// <summary>
        /// Holds cartridge name and batch.
        /// </summary>
        string NameAndBatch { get; set; }

        /// <summary>
        /// Holds the amounts of material used from the cartridge.
        /// </summary>
        float MicroLitersUsed { get; set; }
    }
}
