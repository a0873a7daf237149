/*
 * A settable record for one print mode: its name, layer height, two DPI values, travel and nozzle
 * counts, roller waste percent, and fire frequency. It also holds eight separate interlace vector
 * slots, numbered 0 to 7, the names of a parent and a standard print mode, and a flag for showing
 * it in the GUI.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class PrintModeData : IPrintModeData
    {
        public string Name { get; set; }
        public float LayerHeight { get; set; }
        public int RadialDPI { get; set; }
        public int TangentialDPI { get; set; }
        public int TravelsPerSwath { get; set; }
        public int NumberOfNozzlesForScattering { get; set; }
        public float RollerWastePercent { get; set; }
        public int FireFrequency { get; set; }
        public int InterlaceVector0 { get; set; }
        public int InterlaceVector1 { get; set; }
        public int InterlaceVector2 { get; set; }
        public int InterlaceVector3 { get; set; }
        public int InterlaceVector4 { get; set; }
        public int InterlaceVector5 { get; set; }
        public int InterlaceVector6 { get; set; }
        public int InterlaceVector7 { get; set; }
        public string ParentPrintMode { get; set; }
        public string StandardPrintMode { get; set; }
        public bool VisibleToGui { get; set; }
    }
}
