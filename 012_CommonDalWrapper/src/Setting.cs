/*
 * Entity holding one name and one value, both plain strings.
 */
namespace Common.DalWrapper
{
    public partial class Setting
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
