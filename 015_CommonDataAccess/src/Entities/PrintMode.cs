/*
 * Row describing a print mode: resolution, layer height, swath and nozzle settings, fire
 * frequency, eight interlace vector values and a GUI visibility flag. The Column attributes fix
 * the column order.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.DataAccess.Entities
{
    /// <summary>
    /// Represents a PrintMode 
    /// </summary>
    public class PrintMode : Entity
    {
        /// <summary>
        /// Order values 1 to 19 follow the declaration order of the properties. The parent and
        /// standard print mode ids are nullable, so a mode may have neither.
        /// </summary>
        [Column(Order = 1)]
        public long? ParentPrintModeId { get; set; }

        [Column(Order = 2)]
        public long? StandardPrintModeId { get; set; }

        [Column(Order = 3)]
        public string Name { get; set; }

        [Column(Order = 4)]
        public float LayerHeight { get; set; }

        [Column(Order = 5)]
        public int RadialDPI { get; set; }

        [Column(Order = 6)]
        public int TangentialDPI { get; set; }

        [Column(Order = 7)]
        public int TravelsPerSwath { get; set; }

        [Column(Order = 8)]
        public int NumberOfNozzlesForScattering { get; set; }

        [Column(Order = 9)]
        public float RollerWastePercent { get; set; }

        [Column(Order = 10)]
        public int FireFrequency { get; set; }

        /// <summary>
        /// InterlaceVector0 to InterlaceVector7 are eight separate columns, not an array.
        /// </summary>
        [Column(Order = 11)]
        public int InterlaceVector0 { get; set; }

        [Column(Order = 12)]
        public int InterlaceVector1 { get; set; }

        [Column(Order = 13)]
        public int InterlaceVector2 { get; set; }

        [Column(Order = 14)]
        public int InterlaceVector3 { get; set; }

        [Column(Order = 15)]
        public int InterlaceVector4 { get; set; }

        [Column(Order = 16)]
        public int InterlaceVector5 { get; set; }

        [Column(Order = 17)]
        public int InterlaceVector6 { get; set; }

        [Column(Order = 18)]
        public int InterlaceVector7 { get; set; }

        [Column(Order = 19)]
        public bool VisibleToGui { get; set; }
    }
}
