/*
 * A fully settable record of one print mode: resolution, layer and swath settings, waste and
 * firing figures, links to a parent and a standard mode by name, and a GUI visibility flag.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Settings of one print mode.</summary>
    public interface IPrintModeData
    {
        String Name { get; set; }
        Single LayerHeight { get; set; }
        Int32 RadialDPI { get; set; }
        Int32 TangentialDPI { get; set; }
        Int32 TravelsPerSwath { get; set; }
        Int32 NumberOfNozzlesForScattering { get; set; }
        Single RollerWastePercent { get; set; }
        Int32 FireFrequency { get; set; }
        /// <summary>
        /// The interlace vector is held as eight separate properties numbered 0 to 7, not as an
        /// array.
        /// </summary>
        Int32 InterlaceVector0 { get; set; }
        Int32 InterlaceVector1 { get; set; }
        Int32 InterlaceVector2 { get; set; }
        Int32 InterlaceVector3 { get; set; }
        Int32 InterlaceVector4 { get; set; }
        Int32 InterlaceVector5 { get; set; }
        Int32 InterlaceVector6 { get; set; }
        Int32 InterlaceVector7 { get; set; }
        String ParentPrintMode { get; set; }
        String StandardPrintMode { get; set; }
        Boolean VisibleToGui { get; set; }
    }
}
