/*
 * Drives one RGB LED strip through three on/off colour switches. Changing Red, Green or Blue sends
 * the full set of channel levels for this strip's index to the command handler, then recomputes
 * CurrentRgb, a packed colour value the view can show.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels
{
    public class RgbLightStripViewModel : ViewModelBase, IRgbLedStripViewModel
    {
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;
        private readonly int _index;
        private bool _red;
        private bool _green;
        private bool _blue;
        private uint _currentRgb;

        /// <summary>
        /// Rejects a null or blank name; all colours start off, and no hardware call is made until
        /// a switch changes.
        /// </summary>
        public RgbLightStripViewModel(string name, int index)
            : base(nameof(RgbLightStripViewModel))
        {
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentNullException(nameof(name));
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null) throw new NullReferenceException(nameof(_commandHandlerAdapter));

            Name = name;
            _index = index;
            _red = _green = _blue = false;
            _currentRgb = 0;
        }

        public string Name { get; set; }

        public bool Red
        {
            get => _red;

            set
            {
                // Unchanged values return early, so re-binding the same value sends nothing to the
                // hardware; the same holds for Green and Blue.
                if (_red == value) return;
                _red = value;
                UpdateRgbStirps();
                NotifyPropertyChanged();
            }
        }

        public bool Green
        {
            get => _green;

            set
            {
                if (_green == value) return;
                _green = value;
                UpdateRgbStirps();
                NotifyPropertyChanged();
            }
        }

        public bool Blue
        {
            get => _blue;

            set
            {
                if (_blue == value) return;
                _blue = value;
                UpdateRgbStirps();
                NotifyPropertyChanged();
            }
        }

        public uint CurrentRgb
        {
            get => _currentRgb;

            // Only UpdateRgbStirps assigns this, and equal values raise no notification.
            private set
            {
                if (_currentRgb == value) return;
                _currentRgb = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Each channel is sent either fully on (255) or off (0). The packed value has the form
        /// 0xRRGGBB: with Red and Blue on and Green off, rgb becomes 0xFF0000 | 0x0000FF =
        /// 0xFF00FF.
        /// </summary>
        private void UpdateRgbStirps()
        {
            // The log lists the channels in R, B, G order.
            Logger.Log(LogLevel.Info, $"Updating strip {_index}: R={Red}, B={Blue}, G={Green}");
            _commandHandlerAdapter.SetRgbLed(_index, Red ? byte.MaxValue : (byte)0, Green ? byte.MaxValue : (byte)0, Blue ? byte.MaxValue : (byte)0);

            uint rgb = 0;
            if (Red) rgb |= 0xFF0000;
            if (Green) rgb |= 0x00FF00;
            if (Blue) rgb |= 0x0000FF;
            CurrentRgb = rgb;
        }
    }
}
