using System.ComponentModel;

namespace Common.Services
{
    /// <summary>
    /// Channel type of next file
    /// 
    /// Important:
    /// Channel type handles two related purposes:
    ///   - Identification of channel based on recipe usage.  
    ///   - Export and parsing into recipe for PStep.
    /// 
    /// Current implementation combines both.
    /// </summary>
    public enum ChannelType
    {
        /// <summary>
        /// The Description text is the recipe token, so renaming it breaks parsing and export.
        /// </summary>
        [Description("M")]
        Model       = 0x1,
        [Description("S")]
        Support     = 0x2,
        [Description("Tissue")]
        Tissue = 0x4,
        [Description("Gel")]
        Gel     = 0x8,
        [Description("Bone")]
        Bone    = 0x10,
        [Description("TissueRed")]
        TissueRed    = 0x20,
        Clear = 0x40,
        Flexible = 0x80,
        Material = 0x100,
        Mix = 0x200,
        MultiMaterial = 0x400,
        Opaque = 0x800,
        SUPPORT = 0x1000,
        Base = 0x2000,
        Build = 0x4000,
        SupportBase = 0x8000,
        DownFacing = 0x10000,
        Color = 0x20000,
        SupportBody = 0x40000,
        SupportTop = 0x80000,
        Fill = 0x100000,
        Generic = 0x200000,
        Shell = 0x400000,
        Interface = 0x800000
    }
}
