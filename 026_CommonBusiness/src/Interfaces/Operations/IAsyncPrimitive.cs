/*
 * Lets a primitive carry a settable timeout for its asynchronous work.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IAsyncPrimitive
{
    #region //PropertyReferences

    TimeSpan Timeout { get; set; }

    #endregion
}
