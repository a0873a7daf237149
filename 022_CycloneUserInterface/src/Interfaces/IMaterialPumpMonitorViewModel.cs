/*
 * Material pump status with commands to move and stop the pump, refreshed from new
 * IMaterialPumpStatus through Update.
 */
using Common.Services.Interfaces;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IMaterialPumpMonitorViewModel : IMaterialPumpStatus
    {
        ICommand MoveMaterialPumpCommand { get; }

        ICommand StopMaterialPumpCommand { get; }

        void Update(IMaterialPumpStatus data);
    }
}
