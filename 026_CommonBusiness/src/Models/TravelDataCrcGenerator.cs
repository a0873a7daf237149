/*
 * Computes one running CRC-32 per print head over a travel's fire data and reports the results as
 * text.
 */
using System;
using Common.Utilities;

namespace Common.Business.Models
{
    public class TravelDataCrcGenerator
    {
        private const int TravelMDLengthBytes = 24;             // The data offset on a travel table with start header skipping TravelMetadata data.
        private readonly IncrementalCrc32[] _channelCrc32;
        private const int NumberOfFiresIndex = 4;               // The index of the fire data in the travel metadata
        private const int BitsInByte = 8;

        /// <summary>
        /// Reads the fire count as a 32-bit integer at byte offset 16. For each fire it then feeds
        /// each head's bytesPerHead bytes, taken from after the 24-byte header. With 512 nozzles
        /// (64 bytes per head) and 4 heads, fire 2 of head 1 starts at 24 + 2*256 + 64 = 600.
        /// </summary>
        public TravelDataCrcGenerator(int id, byte[] data, int numHeads, int numNozzles)
        {
            TravelId = id;
            NumHeads = numHeads;

            _channelCrc32 = new IncrementalCrc32[NumHeads];
            for (int i = 0; i < NumHeads; i++)
            {
                _channelCrc32[i] = new IncrementalCrc32();
            }

            var numberOfFires = BitConverter.ToInt32(data, 16);  
            var bytesPerHead = numNozzles / BitsInByte;
            var portionSize = NumHeads * bytesPerHead;
            for (int i = 0; i < numberOfFires; i++)
            {
                for (int j = 0; j < NumHeads; j++)
                {
                    _channelCrc32[j].CalculateCrc(data, TravelMDLengthBytes + ((i * portionSize) + (j * bytesPerHead)), bytesPerHead);
                }
            }
        }

        public int TravelId { get; }

        public int NumHeads { get; }

        public override string ToString()
        {
            var retData = "";
            for (int i = 0; i < NumHeads; i++)
            {
                // Channels are printed in reverse slot order: with 4 heads, channel[0] shows the
                // CRC held in slot 3.
                retData += $" channel[{i}] " + _channelCrc32[NumHeads - i - 1].GetCalculateCrc().ToString();
            }

            return $"TravelId: {TravelId} Crc data:{retData} ";
        }
    }
}
