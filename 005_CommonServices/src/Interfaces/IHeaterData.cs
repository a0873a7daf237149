/*
 * Read-only heater enable flag, current and set temperatures, and PWM value.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IHeaterData
    {
        Boolean Enabled { get; }
        Single CurrentTemperature { get; }
        Single SetTemperature { get; }
        Int32 Pwm { get; }
    }
}
