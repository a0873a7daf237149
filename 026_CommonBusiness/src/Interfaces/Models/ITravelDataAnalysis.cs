namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Raw travel bytes, with the travel id and the number of heads needed to read them.
    /// </summary>
    public interface ITravelDataAnalysis
    {
        /// <summary>
        /// Gets the Raw data for a single travel
        /// This data should be represented as a raw byte array to match the data stored on the NAND
        /// </summary>
        byte[] Data { get; }

        /// <summary>
        /// The Travel Id for this travel.
        /// </summary>
        int TravelId { get; }

        /// <summary>
        /// The number of heads for this travel.
        /// </summary>
        int NumHeads { get; }
    }
}
