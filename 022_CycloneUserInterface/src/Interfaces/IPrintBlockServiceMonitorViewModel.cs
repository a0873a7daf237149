/*
 * Print block monitor with settable block and preheater setpoints in degrees Celsius and a set
 * command for each. It also gives text readouts for level sense, block heater, printhead and
 * preheater temperatures and active cartridge, and takes Update from IPrintBlockData.
 */
using Common.Services.Interfaces;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IPrintBlockServiceMonitorViewModel : IPrintBlockData
    {
        float BlockSetpointDegC { get; set; }

        float PreheaterSetpointDegC { get; set; }

        string LevelSenseText { get; }

        string BlockHeaterText { get; }

        string PrintheadTempText { get; }

        string PreheaterTempText { get; }
        ICommand SetPreheaterSetpointCommand { get; }
        ICommand SetBlockSetpointCommand { get; }
        void Update(IPrintBlockData data);

        public string ActiveCartridgeText { get; }
    }
}
