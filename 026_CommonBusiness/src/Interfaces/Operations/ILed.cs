/*
 * The LED duty cycle and duration, both read-only.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface ILed
{
    #region //PropertyReferences

    int DutyCycle { get; }
    TimeSpan Duration { get; }

    #endregion //PropertyReferences
}
