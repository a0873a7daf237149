namespace Common.Business.Interfaces.Operations;

/// <summary>
/// A read-only flag that enables or disables the PressVac primitive.
/// </summary>
public interface IPressVac
{
    #region //PropertyReferences

    bool Enable { get; }
    #endregion //PropertyReferences
}
