/*
 * Logical head types, numbered 0 to 5 in declaration order.
 */
namespace Common.Services
{
    public enum LogicalHeadType
    {
        Even,
        Odd,
        EvenLogicalHead,
        LogicalHeadType0,
        LogicalHeadType1,
        OddLogicalHead
    }
}
