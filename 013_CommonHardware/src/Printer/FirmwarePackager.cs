/*
 * Builds and reads firmware package streams. Build writes a little-endian descriptor, then the
 * whole firmware image, then a 4-byte CRC computed by Crc32 over the package stream. GetDescriptor
 * reads the descriptor back from offset 0. Validate reads a 4-byte type at offset 4, then compares
 * a CRC of every byte from offset 4 onward against the value stored in the first 4 bytes. The
 * Get...Version methods each read a fixed field from a byte array at offset 4, 8 or 12 and format
 * it as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using Common.Hardware.Interfaces.Printer;
using Common.Utilities;

namespace Common.Hardware.Printer
{
    public class FirmwarePackager : IFirmwarePackager
    {
        public void Build(FirmwareDescriptor firmwareDescriptor, Stream firmwareStream, Stream packageStream)
        {
            // FirmwareSize is set before the descriptor is serialized, so the written header
            // carries the size. The firmware stream must be seekable because Length and Seek are
            // used.
            firmwareDescriptor.FirmwareSize = (uint)firmwareStream.Length;
            var descriptorBytes = EndianConverter.StructToBytes(firmwareDescriptor, Endianness.LittleEndian);

            packageStream.Write(descriptorBytes, 0, descriptorBytes.Length);

            // Rewinds the firmware stream so the whole image is copied, whatever position the
            // caller left it at.
            firmwareStream.Seek(0, SeekOrigin.Begin);
            firmwareStream.CopyTo(packageStream);

            var crc32 = new Crc32();
            var crc = crc32.CalculateCrc(packageStream, 0);
            // BitConverter gives the machine byte order; reversing it stores the CRC big-endian on
            // a little-endian host.
            var crcBytes = BitConverter.GetBytes(crc).Reverse().ToArray();
            packageStream.Write(crcBytes, 0, crcBytes.Length);
        }

        public FirmwareDescriptor GetDescriptor(Stream packageStream)
        {
            // The descriptor's byte count is the marshalled size of the struct, so the read
            // matches what StructToBytes produced.
            var descriptorSize = Marshal.SizeOf(typeof(FirmwareDescriptor));
            var descriptorBytes = new byte[descriptorSize];
            packageStream.Seek(0, SeekOrigin.Begin);
            packageStream.Read(descriptorBytes, 0, descriptorBytes.Length);

            return EndianConverter.BytesToStruct<FirmwareDescriptor>(descriptorBytes, Endianness.LittleEndian);
        }

        public bool Validate(uint packageType, string packagePath)
        {
            if (packagePath == null) throw new ArgumentNullException(nameof(packagePath));

            // The file is opened only for the duration of the check and disposed on return or
            // exception.
            using (var packageStream = new FileStream(packagePath, FileMode.Open))
            {
                return Validate(packageType, packageStream);
            }
        }

        public bool Validate(uint packageType, Stream packageStream)
        {
            if (packageStream == null) throw new ArgumentNullException(nameof(packageStream));

            packageStream.Seek(0, SeekOrigin.Begin);

            // Read the package type and verify.
            var typeBytes = new byte[4];
            packageStream.Seek(4, SeekOrigin.Begin);
            packageStream.Read(typeBytes, 0, typeBytes.Length);

            // A packageType of 0 skips the type comparison, so only the CRC decides the result.
            var type = (uint)BitConverter.ToInt32(typeBytes, 0);
            if (packageType != 0)
                if (type != packageType) return false;

            return ValidateCrc(packageStream);
        }

        private bool ValidateCrc(Stream packageStream)
        {
            if (packageStream == null) throw new ArgumentNullException(nameof(packageStream));

            // Read and calculate CRC for the package
            var readBuff = new byte[packageStream.Length - 4];
            // The buffer covers the package from offset 4 to the end, so a package of N bytes
            // gives N - 4 bytes to the CRC.
            packageStream.Seek(4, SeekOrigin.Begin);
            packageStream.Read(readBuff, 0, readBuff.Length);

            var stream = new MemoryStream(readBuff);
            var crc32 = new Crc32();
            var crc1 = crc32.CalculateCrc(stream, 0);

            var crcBytes = new byte[4];
            packageStream.Seek(0, SeekOrigin.Begin);
            packageStream.Read(crcBytes, 0, crcBytes.Length);

            // The stored value is read in machine byte order and compared directly with the
            // calculated CRC.
            var crc2 = (uint)BitConverter.ToInt32(crcBytes, 0);

            return (crc1 == crc2);
        }

        public string GetMainboardPackageVersion(byte[] packageBytes)
        {
            if (packageBytes == null) throw new ArgumentNullException(nameof(packageBytes));

            var packageStream = new MemoryStream(packageBytes);
            // Reads the 24 bytes at offsets 12 to 35 as UTF-8 and strips every NUL. For example,
            // "abc" followed by 21 zero bytes returns "abc".
            var gitHashBytes = new byte[24];

            packageStream.Seek(12, SeekOrigin.Begin);
            packageStream.Read(gitHashBytes, 0, gitHashBytes.Length);

            var gitHash = Encoding.UTF8.GetString(gitHashBytes);
            return gitHash.Replace("\0", string.Empty);
        }

        public string GetMainboardFpgaVersion(byte[] packageBytes)
        {
            if (packageBytes == null) throw new ArgumentNullException(nameof(packageBytes));

            var packageStream = new MemoryStream(packageBytes);
            // If the array is shorter than the field, the read returns fewer bytes and the rest of
            // the new buffer stays zero. For example, a 4-byte array yields "0".
            var mainBoardFpgaRev = new byte[4];

            packageStream.Seek(4, SeekOrigin.Begin);
            packageStream.Read(mainBoardFpgaRev, 0, mainBoardFpgaRev.Length);

            // The 4 bytes at offset 4 are shown as an unsigned decimal. For example, 01 02 00 00
            // on a little-endian host gives "513".
            return ((uint)BitConverter.ToInt32(mainBoardFpgaRev, 0)).ToString();
        }

        public string GetHeadboardFpgaVersion(byte[] packageBytes)
        {
            if (packageBytes == null) throw new ArgumentNullException(nameof(packageBytes));

            var packageStream = new MemoryStream(packageBytes);
            var headBoardFpgaRev = new byte[4];

            packageStream.Seek(8, SeekOrigin.Begin);
            packageStream.Read(headBoardFpgaRev, 0, headBoardFpgaRev.Length);

            // Formats the raw bytes at offset 8 as hyphenated hex, for example "01-02-0A-FF", with
            // no numeric conversion.
            return BitConverter.ToString(headBoardFpgaRev);
        }

        public string GetSecondaryBoardPackageVersion(byte[] packageBytes)
        {
            if (packageBytes == null) throw new ArgumentNullException(nameof(packageBytes));

            var packageStream = new MemoryStream(packageBytes);
            var version = new byte[4];

            packageStream.Seek(8, SeekOrigin.Begin);
            packageStream.Read(version, 0, version.Length);

            // Only the first of the 4 bytes read is used, as a decimal 0 to 255; for example, 07
            // gives "7".
            return version[0].ToString();
        }

        public string GetExpansionBoardPackageVersion(byte[] packageBytes)
        {
            if (packageBytes == null)
                throw new ArgumentNullException(nameof(packageBytes));

            var packageStream = new MemoryStream(packageBytes);
            var version = new byte[4];

            packageStream.Seek(4, SeekOrigin.Begin);
            packageStream.Read(version, 0, version.Length);

            // Same field and conversion as the mainboard FPGA value: 4 bytes at offset 4 as an
            // unsigned decimal.
            return ((uint)BitConverter.ToInt32(version, 0)).ToString();
        }
    }
}
