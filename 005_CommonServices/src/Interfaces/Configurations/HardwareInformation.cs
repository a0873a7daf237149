/*
 * A mutable struct holding hardware identification, version and connection-mask values, all as
 * strings. Being a struct, it is copied on assignment, so changing a copy leaves the original
 * unchanged.
 */
namespace Common.Services.Interfaces.Configurations
{
    public struct HardwareInformation
    {
        public string DaughterBoardType { get; set; }
        public string BuildTimeVersion { get; set; }
        public string PartIdMainboard { get; set; }
        public string SerialNumberMainboard { get; set; }
        public string PrintHeadsConnectionMask { get; set; }

        public string TmbConnectionMask { get; set; }

        public string DtbConnectionMask { get; set; }
        public string TmbBoardVersion { get; set; }

        public string MiniBootLoaderVersion { get; set; }
        public string BootLoaderVersion { get; set; }
        public string ExpansionBoardFwVersion { get; set; }

        public string ExpansionBoardHwVersion { get; set; }

    }
}
