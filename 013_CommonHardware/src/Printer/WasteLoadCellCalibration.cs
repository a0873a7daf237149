/*
 * Stores the waste load cell's slope and offset as notifying properties; no conversion happens
 * here.
 */
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// Slope and offset that turn the waste load cell reading into grams.
    /// </summary>
    public class WasteLoadCellCalibration : ModelBase, IWasteLoadCellCalibration
    {
        private float _slope;
        private int _offset;

        public float Slope
        {
            get { return _slope; }
            set
            {
                // Equals is used instead of ==, so NaN matches NaN and setting NaN twice notifies
                // only once.
                if (value.Equals(_slope)) return;
                _slope = value;
                NotifyPropertyChanged();
            }
        }

        public int Offset
        {
            get { return _offset; }
            set
            {
                if (value == _offset) return;
                _offset = value;
                NotifyPropertyChanged();
            }
        }
    }
}
