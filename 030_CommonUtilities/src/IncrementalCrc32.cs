/*
 * Extends Crc32 so a CRC can be built up over several calls: the running remainder is never reset
 * and is returned raw. GetCalculateCrc applies the final bit reversal and inversion to give the
 * finished value.
 */
using System.IO;

namespace Common.Utilities
{
    public class IncrementalCrc32 : Crc32
    {
        public IncrementalCrc32()
        {
        }

        public override uint CalculateCrc(Stream stream, long length = 0)
        {
            // Same as the base method but without resetting _crcRemainder first.
            var bytesToCalculate = new byte[length == 0 ? stream.Length : length];

            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(bytesToCalculate, 0, bytesToCalculate.Length);

            foreach (byte dataByte in bytesToCalculate)
            {
                AddToCrc(dataByte);
            }

            return _crcRemainder;
        }

        /// <summary>
        /// Returns the raw remainder; call GetCalculateCrc for the finished CRC.
        /// </summary>
        public uint CalculateCrc(byte[] buffer, int from, int length)
        {
            var till = from + length;
            for (int i = from; i < till; i++)
            {
                AddToCrc(buffer[i]);
            }
            return _crcRemainder;
        }

        public uint GetCalculateCrc()
        {
            return ReverseBitsFull(_crcRemainder) ^ 0xFFFFFFFF;
        }
    }
}
