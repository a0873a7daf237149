/*
 * Material origin group entity with an id, a group value, title and display names, an
 * SupprtedePrinterModes integer and an OrderBy integer.
 */
namespace Common.DalWrapper
{
    public partial class GroupMaterial
    {
        public int MaterialOriginGroupId { get; set; }
        public int MaterialOriginGroup { get; set; }
        public string TitleName { get; set; }
        public string DisplayName { get; set; }
        public int SupprtedePrinterModes { get; set; }
        public int OrderBy { get; set; }
    }
}
