/*
 * The register address and value for a headboard driver register write.
 */
namespace Common.Business.Interfaces.Operations;

public interface IWriteHeadboardDriverReg
{
    #region //PropertyReferences

    uint Address { get; set; }
    uint Value { get; set; }
    #endregion //PropertyReferences
}
