/*
 * Collects the version and identity details reported by the printer in one object. These include
 * build details, firmware and FPGA versions, part and serial numbers, connection masks, bootloader
 * versions, and nested resources for the headboard, TMB and daughter board. Most values come in
 * through the constructor and are read-only afterwards. A few are publicly settable, and
 * CurrentSecondaryBoard is never set by the constructor.
 */
using System;
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
    public class VersionResource : Resource, IVersionResource
    {
        #region Constructors

        /// <summary>
        /// Parameters are copied one to one into matching properties, so callers must keep the long
        /// positional order exact. Many are strings, so a swapped pair compiles without error.
        /// </summary>
        public VersionResource(string buildTime, string branch, string bootRevision, string compilerVersion, string firmwareVersion, string partId,
                               string serialNumber, bool hasTcl, string mainBoardFpgaVersion, IHeadboardResource headBoard, string expansionBoardVersion,
                               ITmbResource tmb, IDaughterBoardResource daughterBoardVersion, string boardRevision, string daughterBoardType,
                               string projectName, string machineTypeFw,string timeStamp, string phConnectionMask, string dtbConnectionMask,
                               string tmbConnectionMask, DateTime miniBootLoaderVersion, DateTime bootLoaderVersion, string expansionBoardFwVersion, 
                               string expansionBoardHwVersion)
        {
            BuildTime = buildTime;
            Branch = branch;
            BootRevision = bootRevision;
            CompilerVersion = compilerVersion;
            FirmwareVersion = firmwareVersion;
            PartId = partId;
            SerialNumber = serialNumber;
            HasTcl = hasTcl;
            MainBoardFpgaVersion = mainBoardFpgaVersion;
            // Nested resources are stored by reference. The headBoard parameter becomes Headboard,
            // and DaughterBoardVersion holds a resource object rather than a string.
            Headboard = headBoard;
            ExpansionBoardVersion = expansionBoardVersion;
            Tmb = tmb;
            DaughterBoardVersion = daughterBoardVersion;
            BoardRevision = boardRevision;
            DaughterBoardType = daughterBoardType;
            ProjectName = projectName;
            MachineTypeFw = machineTypeFw;
            TimeStamp = timeStamp;
            PhConnectionMask = phConnectionMask;
            DtbConnectionMask = dtbConnectionMask;
            TmbConnectionMask = tmbConnectionMask;
            MiniBootLoaderVersion = miniBootLoaderVersion;
            BootLoaderVersion = bootLoaderVersion;
            ExpansionBoardFwVersion = expansionBoardFwVersion;
            ExpansionBoardHwVersion = expansionBoardHwVersion;
        }

        #endregion Constructors

        #region Methods

        #region Properties

        public string BuildTime { get; private set; }

        public string Branch { get; private set; }

        public string BootRevision { get; private set; }

        public string CompilerVersion { get; private set; }

        public string FirmwareVersion { get; private set; }

        public string ProjectName { get; private set; }

        public string PartId { get; private set; }

        public string SerialNumber { get; private set; }

        public bool HasTcl { get; private set; }

        public string MainBoardFpgaVersion { get; private set; }

        public IHeadboardResource Headboard { get; private set; }

        public string ExpansionBoardVersion { get; private set; }

        public string ExpansionBoardFwVersion { get; private set; }

        public string ExpansionBoardHwVersion { get; private set; }

        public ITmbResource Tmb { get; private set; }

        public IDaughterBoardResource DaughterBoardVersion { get; private set; }

        /// <summary>
        /// BoardRevision and DaughterBoardType have no setter, so only the constructor can assign
        /// them.
        /// </summary>
        public string BoardRevision { get; }

        public string DaughterBoardType { get; }

        /// <summary>
        /// Not assigned by the constructor, so it stays null until some caller sets it.
        /// </summary>
        public string CurrentSecondaryBoard { get; set; }

        /// <summary>
        /// This property and the ones up to TmbConnectionMask have public setters. Unlike the build
        /// and firmware fields, they can be changed after construction.
        /// </summary>
        public string MachineTypeFw { get; set; }

        public string TimeStamp { get; set; }

        public string PhConnectionMask { get; set; }

        public string DtbConnectionMask { get; set; }

        public string TmbConnectionMask { get; set; }

        /// <summary>
        /// The two bootloader versions are held as DateTime values rather than strings.
        /// </summary>
        public DateTime MiniBootLoaderVersion { get; private set; }

        public DateTime BootLoaderVersion { get; private set; }


        #endregion Properties

        #endregion Methods
    }
}
