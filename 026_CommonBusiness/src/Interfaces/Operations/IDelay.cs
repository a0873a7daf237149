/*
 * Exposes a read-only delay duration for a waiting primitive.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IDelay
{
    #region //PropertyReferences

    TimeSpan Delay { get; }

    #endregion //PropertyReferences
}
