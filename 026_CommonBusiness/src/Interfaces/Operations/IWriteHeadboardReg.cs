/*
 * The register address and value for a headboard register write.
 */
namespace Common.Business.Interfaces.Operations;

public interface IWriteHeadboardReg
{
    #region //PropertyReferences

    uint Address { get; set; }
    uint Value { get; set; }
    #endregion //PropertyReferences
}
