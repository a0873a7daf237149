/*
 * Entity pairing an enum type name and field with an integer order.
 */
namespace Common.DalWrapper
{
    public partial class EnumsOrder
    {
        public string EnumTypeName { get; set; }
        public string EnumField { get; set; }
        public int EnumFieldOrder { get; set; }
    }
}
