/*
 * The speed in micro-Rps units and a delay in milliseconds for an absolute theta move.
 */
namespace Common.Business.Interfaces.Operations;

public interface IMoveThetaAbs
{
    #region //PropertyReferences

    int SpeedMicroRps { get; }
    int DelayMs { get; }

    #endregion //PropertyReferences
}
