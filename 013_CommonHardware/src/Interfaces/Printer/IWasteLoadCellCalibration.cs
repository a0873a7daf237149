/*
 * Calibration values, a float Slope and an int Offset, with change notifications.
 */
using System.ComponentModel;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IWasteLoadCellCalibration : INotifyPropertyChanged
    {
        float Slope { get; set; }

        int Offset { get; set; }
    }
}
