/*
 * Read-only fire-all settings: the odd and even channel selection, the frequency in hertz, the
 * fire count and the duration.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IFireAll
{
    #region //PropertyReferences

    bool OddChannels { get; }
    bool EvenChannels { get; }
    int FrequencyHz { get; }
    int NumFires { get; }
    TimeSpan Duration { get; }

    #endregion //PropertyReferences
}
