/*
 * Settings for running a wet waste pump: which pump, its state and speed, whether duty cycling is
 * on, and a timeout.
 */
using Common.Hardware;
using System;

namespace Common.Business.Interfaces.Operations;

public interface IWetWastePump
{
    #region //PropertyReferences

    WetWastePumpState WetWastePumpState { get; set; }
    WetWastePumpId WetWastePumpId { get; set; }
    WetWastePumpSpeed WetWasteSpeed { get; set; }
    bool EnableDutyCycle { get; set; }
    TimeSpan PumpTimeout { get; set; }

    #endregion //PropertyReferences
}
