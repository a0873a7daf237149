/*
 * Version and identity of the controller and its boards: build data, firmware and FPGA versions,
 * serial and part numbers, and nested headboard, Tmb and daughter board records. The nested
 * records carry no Error code of their own.
 */
using System;

namespace Common.Hardware.Interfaces.Resources
{
    public interface IVersionResource : IResource
    {
        string BuildTime { get; }

        string Branch { get; }

        string BootRevision { get; }

        string CompilerVersion { get; }

        string FirmwareVersion { get; }

        string ProjectName { get; }

        string PartId { get; }

        string SerialNumber { get; }

        bool HasTcl { get; }

        string MainBoardFpgaVersion { get; }

        IHeadboardResource Headboard { get; }

        string ExpansionBoardVersion { get; }

        ITmbResource Tmb { get; }

        IDaughterBoardResource DaughterBoardVersion { get; }

        string BoardRevision { get; }

        string DaughterBoardType { get; }

        /// <summary>
        /// These six members are settable, while all other members of this interface are read-only.
        /// </summary>
        string CurrentSecondaryBoard { get; set; }

        string MachineTypeFw { get; set; }

        string TimeStamp { get; set; }

        string PhConnectionMask { get; set; }

        string DtbConnectionMask { get; set; }

        string TmbConnectionMask { get; set; }

        /// <summary>
        /// The bootloader versions are DateTime values, while the other versions are strings.
        /// </summary>
        DateTime MiniBootLoaderVersion { get; }

        DateTime BootLoaderVersion { get; }

        string ExpansionBoardFwVersion { get; }

        string ExpansionBoardHwVersion { get; }
    }
}
