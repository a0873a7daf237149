/*
 * Builds a package from a descriptor and firmware stream, reads the descriptor back, validates
 * packages by uint type, and reads version strings from package bytes for each board.
 */
using System.IO;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IFirmwarePackager
    {
        void Build(
            FirmwareDescriptor firmwareDescriptor,
            Stream firmwareStream,
            Stream packageStream);

        FirmwareDescriptor GetDescriptor(
            Stream packageStream);

        /// <summary>
        /// The two Validate overloads take the same uint package type and differ only in reading
        /// from a file path or a stream.
        /// </summary>
        bool Validate(
            uint packageType,
            string packagePath);

        bool Validate(
            uint packageType,
            Stream packageStream);

        string GetMainboardPackageVersion(
            byte[] packageBytes);

        string GetMainboardFpgaVersion(
            byte[] packageBytes);

        string GetHeadboardFpgaVersion(
            byte[] packageBytes);

        string GetExpansionBoardPackageVersion(
            byte[] packageBytes);

        string GetSecondaryBoardPackageVersion(
            byte[] packageBytes);
    }
}
