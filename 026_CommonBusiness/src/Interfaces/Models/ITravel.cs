namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// A single print travel: head and UV positions, Z movement, the slice it belongs to, drop
    /// counts per channel and the raw bytes as stored on the NAND.
    /// </summary>
    public interface ITravel
    {
        /// <summary>
        /// Gets the travel id.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the print head position in microns.
        /// </summary>
        int PrintHeadPositionMicrons { get; }

        /// <summary>
        /// Gets the uv position in microns.
        /// </summary>
        int UvPositionMicrons { get; }

        /// <summary>
        /// Gets the uv intensity percent.
        /// </summary>
        int UvIntensityPercent { get; }

        /// <summary>
        /// Gets the z axis move microns.
        /// </summary>
        float ZAxisMoveMicrons { get; }

        /// <summary>
        /// Gets the Z axis difference from start slice position.
        /// </summary>
        /// <value>
        /// The z axis difference from start slice position.
        /// </value>
        float ZAxisDifferenceFromStartSlicePosition { get; }

        /// <summary>
        /// Gets the slice id.
        /// </summary>
        int SliceId { get; }

        /// <summary>
        /// Gets the remaining travels in slice.
        /// </summary>
        int RemainingTravelsInSlice { get; }

        /// <summary>
        /// Gets the drop counts per channel.
        /// </summary>
        int[] DropCounts { get; }

        /// <summary>
        /// Raw data for a single travel
        /// This data should be represented as a raw byte array to match the data stored on the NAND
        /// </summary>
        byte[] Data { get; }
    }
}
