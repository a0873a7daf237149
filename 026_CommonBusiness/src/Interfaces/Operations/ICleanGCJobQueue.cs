/*
 * A single option that decides whether cleaning the GC job queue also covers history.
 */
namespace Common.Business.Interfaces.Operations;

public interface ICleanGCJobQueue
{
    #region //PropertyReferences

    bool WithHistory { get; set; }

    #endregion //PropertyReferences
}
