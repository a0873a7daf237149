using Common.Business.Interfaces.Models;

namespace Common.Business.Models
{
    /// <summary>
    /// Amount used from one cartridge batch, in microliters.
    /// </summary>
    public class CartridgeBatchInfo : ICartridgeBatchInfo
    {
        public CartridgeBatchInfo()
        {
        }

        /// <summary>
        /// Values are stored as given; nothing is validated.
        /// </summary>
        public CartridgeBatchInfo(string nameAndBatch, float microLitersUsed)
        {
            NameAndBatch = nameAndBatch;
            MicroLitersUsed = microLitersUsed;

        }

        /// <summary>
        /// Name and Batch for the Cartridge
        /// </summary>
        public string NameAndBatch { get; set; }

        /// <summary>
        /// Micro Liters Used
        /// </summary>
        public float MicroLitersUsed { get; set; }
    }
}
