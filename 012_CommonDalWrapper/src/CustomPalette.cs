/*
 * Named palette entity whose constructor starts the material collection empty, so code can add
 * materials to a new palette without null checks.
 */
using System.Collections.Generic;

namespace Common.DalWrapper
{
    public partial class CustomPalette
    {
        public CustomPalette()
        {
            this.tblCustomPalettesMaterials = new HashSet<CustomPalettesMaterial>();
        }

        public int CustomPalettesId { get; set; }
        public string Name { get; set; }

        public virtual ICollection<CustomPalettesMaterial> tblCustomPalettesMaterials { get; set; }
    }
}
