/*
 * Async roller primitive settings: speed in Rps, run time, an on flag and a variable flag.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IRoller : IAsyncPrimitive
{
    #region //PropertyReferences

    float Rps { get; }
    TimeSpan RunTime { get; }
    bool On { get; }
    bool Variable { get; }
    #endregion
}
