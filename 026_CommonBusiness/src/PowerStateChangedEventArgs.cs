/*
 * Stores the status string as ChangedData together with the power-button flag; the constructor
 * sets both and nothing changes them afterwards.
 */
using System;

namespace Common.Business
{
    public class PowerStateChangedEventArgs : EventArgs
    {
        public PowerStateChangedEventArgs(string status, bool isErrorPowerButtonPressed)
        {
            ChangedData = status;
            IsErrorPowerButtonPressed = isErrorPowerButtonPressed;
        }

        public string ChangedData { get; private set; }
        public bool IsErrorPowerButtonPressed { get; private set; }
    }
}
