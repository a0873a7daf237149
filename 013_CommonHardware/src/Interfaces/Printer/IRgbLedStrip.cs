/*
 * A named, indexed LED strip with settable red, green and blue values and a read-only uint
 * RgbValue.
 */
using System.ComponentModel;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IRgbLedStrip : INotifyPropertyChanged
    {
        string Name { get; }

        int Index { get; }

        int Red { get; set; }

        int Green { get; set; }

        int Blue { get; set; }

        uint RgbValue { get; }
    }
}
