/*
 * Read-only description of one print travel: its id, print head and UV positions, and UV
 * intensity. It also holds the Z move and Z offset from the slice's start position, per-channel
 * drop counts, the slice id with the travels still left in it, and the raw travel bytes.
 */
using Common.Business.Interfaces.Models;
using Common.DataAccess;
using Common.Hardware;
using Common.Hardware.Devices;
using Common.Services;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Models
{
    public class Travel : ITravel
    {
        /// <summary>
        /// The arrays are stored as given, not copied, so later changes by the caller show through
        /// DropCounts and Data.
        /// </summary>
        public Travel(int id, int printHeadPositionMicrons, int uvPositionMicrons, int uvIntensityPercent,
            float zAxisMoveMicrons, float zAxisDifferenceFromStartSlicePosition, int[] dropCounts, int sliceId, int remainingTravelsInSlice, byte[] data)
        {
            Id = id;
            PrintHeadPositionMicrons = printHeadPositionMicrons;
            UvPositionMicrons = uvPositionMicrons;
            UvIntensityPercent = uvIntensityPercent;
            ZAxisMoveMicrons = zAxisMoveMicrons;
            ZAxisDifferenceFromStartSlicePosition = zAxisDifferenceFromStartSlicePosition;
            DropCounts = dropCounts;
            SliceId = sliceId;
            RemainingTravelsInSlice = remainingTravelsInSlice;
            Data = data;
        }

        public int Id { get; }

        public int PrintHeadPositionMicrons { get; }

        public int UvPositionMicrons { get; }

        public int UvIntensityPercent { get; }

        public float ZAxisMoveMicrons { get; }

        public float ZAxisDifferenceFromStartSlicePosition { get; }

        public int SliceId { get;}

        public int RemainingTravelsInSlice { get; }

        public int[] DropCounts { get; }

        public byte[] Data { get;}

        /// <summary>
        /// Reads Data.Length and joins DropCounts, so both must be non-null. Drop counts [10, 0, 5]
        /// print as "DropCounts: 10,0,5".
        /// </summary>
        public override string ToString()
        {
            return $"{Id} - Bytes: {Data.Length} PrintHeadPositionMicrons: {PrintHeadPositionMicrons}  " +
                $"UvPositionMicrons: {UvPositionMicrons} UvIntensityPercent: {UvIntensityPercent} " +
                $"ZAxisMoveMicrons: {ZAxisMoveMicrons} SliceId: {SliceId} RemainingTravelsInSlice: {RemainingTravelsInSlice} ZAxisDifferenceFromStartSlicePosition: {ZAxisDifferenceFromStartSlicePosition} " +
                $"DropCounts: {string.Join(",", DropCounts)}";
        }
    }
}
