/*
 * Entity for one palette material, carrying its own id, palette id and resin id, a name, and resin
 * type and red, green, blue and alpha values stored as strings.
 */
namespace Common.DalWrapper
{
    public partial class CustomPalettesMaterial
    {
        public int CustomPalettesMaterialsId { get; set; }
        public int CustomPalettesId { get; set; }
        public int ResinId { get; set; }
        public string Name { get; set; }
        public string ResinTypeStr { get; set; }
        public string RedStr { get; set; }
        public string GreenStr { get; set; }
        public string BlueStr { get; set; }
        public string AlphaStr { get; set; }

        public virtual CustomPalette tblCustomPalette { get; set; }
    }
}
