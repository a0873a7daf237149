/*
 * Controls whether errors are shown as popups, and whether popups are turned off for the enabled
 * channel.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISetErrorPopupable
{
    #region //PropertyReferences

    public bool IsErrorPopupable { get; set; }
    public bool TurnOffPopupForEnabledChannel { get; set; }

    #endregion //PropertyReferences
}
