using System.Collections.Generic;

namespace Common.Services.Utilities
{
    /// <summary>
    /// This class encapsulats the conversion of a uint to a hex string using the standard
    /// 0xFFFFFFFF convention.
    /// </summary>
    public static class UintToHexStringConverter
    {
        /// <summary>
        /// Always eight lowercase hex digits with a 0x prefix; for example 255 becomes
        /// "0x000000ff".
        /// </summary>
        public static string ToHex(uint value)
        {
            return $"0x{value:x8}";
        }

        /// <summary>
        /// Parses two uppercase hex digits per byte, for example "0AFF" gives 0x0A, 0xFF. Lowercase
        /// pairs are not in the lookup table and throw KeyNotFoundException. An odd length makes
        /// Substring throw on the last character, a null string throws, and an empty string gives
        /// an empty array.
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            // The 256-entry lookup table is rebuilt on every call.
            Dictionary<string, byte> hexindex = new Dictionary<string, byte>();
            for (int i = 0; i <= 255; i++)
                hexindex.Add(i.ToString("X2"), (byte)i);

            List<byte> hexres = new List<byte>();
            for (int i = 0; i < str.Length; i += 2)
                hexres.Add(hexindex[str.Substring(i, 2)]);

            return hexres.ToArray();
        }
    }
}
