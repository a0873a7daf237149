/*
 * Moves a numbered pump by a number of steps, limited by a timeout.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IPumpMove
{
    #region //PropertyReferences

    int Pump { get; set; }
    int Steps { get; set; }
    TimeSpan Timeout { get; set; }
    #endregion //PropertyReferences
}
