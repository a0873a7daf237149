/*
 * Derives simulated firmware-reported values from _machineType: a machine type code, a daughter
 * board type and three connection masks, each as a decimal string. GenerateMachineTypeFw returns
 * its value, while the other two methods write fields, so they read whatever _machineType holds
 * when called.
 */
namespace Common.Hardware.Simulation.Devices
{
	using Common.Hardware.Devices;
	using Common.Hardware.Simulation.Interfaces;
	using Common.Services;
	using Jaldetia.Common.Utilities.MVVM;

	public partial class SimulatedMainBoardDevice : DisposableModelBase, ISimulatedMainBoardDevice
	{
		private string GenerateMachineTypeFw()
		{
			// A machine type outside the three cases returns this empty string.
			var res = string.Empty;
			switch (_machineType)
			{
				case MachineType.OH2:
                    res = 1.ToString();
					break;

				case MachineType.OH3:
                    res = 2.ToString();
					break;

				case MachineType.OHL:
                    res = 3.ToString();
					break;
            }

            return res;
        }

        private void GenerateDaughterBoardType()
		{
            // Every type other than OH2, including unlisted ones, gets "15".
            if (_machineType == MachineType.OH2)
                _daughterBoardType = "1";
            else
                _daughterBoardType = "15";
        }

        private void GenerateConnectionMasks()
        {
            // An unlisted machine type leaves all three mask fields unchanged.
            switch (_machineType)
            {
                case MachineType.OH2:
                    _phConnectionMask = "60";
                    _dtbConnectionMask = "31";
                    _tmbConnectionMask = "0";
                    break;

                case MachineType.OH3:
                    _phConnectionMask = "63";
                    _dtbConnectionMask = "0";
					_tmbConnectionMask = "8191";
					break;

                case MachineType.OHL:
                    _phConnectionMask = "63";
                    _dtbConnectionMask = "0";
                    _tmbConnectionMask = "4702";
                    break;
            }
        }
    }
}
