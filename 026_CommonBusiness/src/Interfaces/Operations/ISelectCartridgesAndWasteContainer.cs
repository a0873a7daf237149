namespace Common.Business.Interfaces.Operations;

public interface ISelectCartridgesAndWasteContainer
{
    #region //PropertyReferences

    /// <summary>
    /// A bool array holding the result of queried user cartridge usage. If a cartridge usage value is true, the
    /// user has selected the cartridge for usage.
    /// </summary>
    bool[] SelectedCartridges { get; }

    /// <summary>
    /// If true, user has selected waste container for use. If false, waste container unavailable for use.
    /// </summary>
    bool IsWasteContainerSelected { get; }

    #endregion
}
