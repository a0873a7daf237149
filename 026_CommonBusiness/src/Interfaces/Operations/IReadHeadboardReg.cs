namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Holds the settable headboard register address that the read targets.
/// </summary>
public interface IReadHeadboardReg
{
    #region //PropertyReferences

    int Address { get; set; }
    #endregion //PropertyReferences
}
