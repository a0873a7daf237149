/*
 * Pressure-vacuum monitor with read-only vacuum and pressure readings, settable pump speed, valve
 * states and control-loop enable, a separate read-only loop state, a spin-pump command, and Update
 * from IPressvacData.
 */
using Common.Services.Interfaces;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IPressvacMonitorViewModel
    {
        bool EnableCtrlLoop { get; set; }

        bool CtrlLoopIsEnabled { get; }

        float VacuumInH2O { get; }

        float PressurePsi { get; }

        float PumpRps { get; set; }

        bool Valve1On { get; set; }

        bool Valve2On { get; set; }

        bool AllowManualControl { get; }

        ICommand SpinPumpCommand { get; }

        void Update(IPressvacData data);
    }
}
