/*
 * Holds one settable count that combines missing nozzles and mismatched materials.
 */
namespace Common.Business.Interfaces.Models
{
    public interface IPatternTestData
    {
        int MissingNozzlesAndMissmatchMaterials { get; set; }
    }
}
