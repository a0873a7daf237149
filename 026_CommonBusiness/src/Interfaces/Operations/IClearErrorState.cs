/*
 * Three separate settable flags that choose which errors are cleared: any error, offline errors,
 * or active errors.
 */
namespace Common.Business.Interfaces.Operations;

public interface IClearErrorState
{
    #region //VariableAttributes

    public bool ClearAnyError { get; set; }
    public bool ClearOfflineErrors { get; set; }
    public bool ClearActiveErrors { get; set; }

    #endregion //VariableAttributes
}
