/*
 * Exposes the build and dwell durations as read-only TimeSpan values.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IBuildDwell
{
    #region //PropertyReferences

    TimeSpan BuildDuration { get; }
    TimeSpan DwellDuration { get; }

    #endregion //PropertyReferences
}
