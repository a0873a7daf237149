/*
 * The repeat count plus a flag for whether progress updates are reported.
 */
namespace Common.Business.Interfaces.Operations;

public interface IRepeat
{
    #region //PropertyReferences

    int NumRepeats { get; set; }
    bool IsUpdateProgress { get; set; }
    #endregion //PropertyReferences
}
