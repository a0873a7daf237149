using System.IO;

namespace Common.Utilities
{
    /// <summary>
    /// The table is built MSB-first, so input bytes are bit-reversed on the way in and the register
    /// is reversed at the end, giving the reflected CRC-32 result.
    /// </summary>
    public class Crc32
    {
        private uint[] _crcTable;

        private readonly uint _generatorPoly = 0x4C11DB7;

        /// <summary>
        /// The register starts as all ones and must be reset before each new checksum.
        /// </summary>
        protected uint _crcRemainder = 0xFFFFFFFF;

        public Crc32()
        {
            Initialize();
        }

        // Calculate the table (configuration as per http://reveng.sourceforge.net/crc-catalogue/17plus.htm#crc.cat.crc-32-32-bit)
        private void Initialize() {
            _crcTable = new uint[256]; //the CRC is a 32-bit number and hence the crc remainder is also 32-bit value

            for (uint i = 0; i < 256; i++)
            {
                // Each table entry is the remainder of one byte placed in the top eight bits after
                // eight shift-and-divide steps.
                uint remainder = i << 24;
                for (uint bit = 8; bit > 0; bit--)
                {
                    if ((remainder & 0x80000000) != 0) remainder = (remainder << 1) ^ _generatorPoly;
                    else remainder <<= 1;
                }
                _crcTable[i] = remainder;
            }
        }

        public virtual uint CalculateCrc(Stream stream, long length = 0)
        {
            _crcRemainder = 0xFFFFFFFF;

            // A length of zero means the whole stream; the read always starts at position 0,
            // whatever the stream's current position.
            var bytesToCalculate = new byte[length == 0 ? stream.Length : length];

            stream.Seek(0, SeekOrigin.Begin);
            // One Read call is trusted to fill the buffer, so a stream that returns fewer bytes
            // leaves zeros in the tail that still go into the checksum.
            stream.Read(bytesToCalculate, 0, bytesToCalculate.Length);

            foreach (byte dataByte in bytesToCalculate)
            {
                AddToCrc(dataByte);
            }

            // Reversing the register and XORing with all ones gives the final value; the register
            // itself stays unreversed.
            return ReverseBitsFull(_crcRemainder) ^ 0xFFFFFFFF;
        }

        // Reverse bits of a byte with low nibble containing LSBits and high nibble containing MSBits
        // (see Note: Reverse nibble and swap (SWAR) at https://graphics.stanford.edu/~seander/bithacks.html#ReverseParallel)
        private static byte ReverseBitsByte(byte dataByte) {
            var swp = (dataByte & 0x55) << 1 | (dataByte & 0xAA) >> 1;
            swp = (swp & 0x33) << 2  | (swp & 0xCC) >> 2;
            return (byte)((swp & 0x0F) << 4 | (swp & 0xF0) >> 4);
        }

        // Reverse bit positions of a 32-bit binary value
        // (see Note: Binary Magic Numbers at https://graphics.stanford.edu/~seander/bithacks.html#ReverseParallel)
        protected static uint ReverseBitsFull(uint dataVal) {
            uint remainderVal = 0;
            for (int i = 0; i < 32; i++, dataVal >>= 1)
            {
                if ((dataVal & 0x1) != 0)
                {
                    remainderVal |= (uint) 1 << (31 - i);
                }
            }
            return remainderVal;
        }

        protected void AddToCrc(byte dataByte) {
            // quotient
            dataByte = (byte)(ReverseBitsByte(dataByte) ^ (_crcRemainder >> 24));
            _crcRemainder = _crcTable[dataByte] ^ (_crcRemainder << 8);
        }

    }
}
