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
    }
}
