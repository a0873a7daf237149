/*
 * Holds the name, index and colour of one RGB LED strip, offering the colour both as separate red,
 * green and blue ints and as a packed RgbValue that is always computed from them.
 */
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// One RGB LED strip and the colour last set on it.
    /// </summary>
    public class RgbLedStrip : ModelBase, IRgbLedStrip
    {
        private int _red;
        private int _green;
        private int _blue;

        public RgbLedStrip(string name, int index)
        {
            Name = name;
            Index = index;
        }

        public string Name { get; private set; }

        public int Index { get; private set; }

        public int Red
        {
            get { return _red; }
            set
            {
                if (value == _red) return;
                _red = value;
                // Each colour setter also notifies RgbValue, because the packed value depends on
                // all three fields.
                NotifyPropertyChanged(nameof(Red), nameof(RgbValue));
            }
        }

        public int Green
        {
            get { return _green; }
            set
            {
                if (value == _green) return;
                _green = value;
                NotifyPropertyChanged(nameof(Green), nameof(RgbValue));
            }
        }

        public int Blue
        {
            get { return _blue; }
            set
            {
                if (value == _blue) return;
                _blue = value;
                NotifyPropertyChanged(nameof(Blue), nameof(RgbValue));
            }
        }

        /// <summary>
        /// 0xRRGGBB, one byte per colour; setting it sets the three colours.
        /// </summary>
        public uint RgbValue
        {
            // Only the low byte of each colour counts: red 255, green 128, blue 0 packs to
            // 0xFF8000, and red 0x1FF packs as 0xFF.
            get { return (uint)(((_red & 0xFF) << 16) | ((_green & 0xFF) << 8) | (_blue & 0xFF)); }
            set
            {
                // Goes through the three colour setters, so each changed colour raises its own
                // notification and RgbValue may be notified up to three times; the top byte of
                // value is dropped.
                Red = (int)(value >> 16 & 0xFF);
                Green = (int)(value >> 8 & 0xFF);
                Blue = (int)(value & 0xFF);
            }
        }
    }
}
