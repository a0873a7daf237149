/*
 * Exposes four simulated cartridge slots of the simulated main board, indices 0 to 3, as bindable
 * properties. Each slot has an active-state colour, an in-place flag and a load-cell reading.
 * Reads go straight to the adapter's FwCartridges array. Setters pass the value to the adapter's
 * update methods and then raise a change for the edited property. The adapter's own
 * PropertyChanged events are relayed, so a change on the board refreshes all four properties of
 * the affected kind.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Common.CommandClient.Interfaces;
using static Common.Hardware.Simulation.Devices.SimulatedMainBoardDevice;
using Common.Utilities;
using Cyclone.UserInterface.ViewModels;

namespace Cyclone.UserInterface.Simulation
{
    public class FwArbelLoadCellsAndInPlaceViewModel : ViewModelBase
    {
        private readonly IPrinterAdapter _printerAdapter;
        private ISimulatedMainBoardDeviceAdapter _simulatedMainBoardAdapter;

        /// <summary>
        /// Fetched from the adapter on every access, so this view model keeps no copy; indices 0 to
        /// 3 must exist in whatever array the adapter returns.
        /// </summary>
        private FwCartridge[] FwCartridges
        {
            get => _simulatedMainBoardAdapter.FwCartridges;
        }

        public FwArbelLoadCellsAndInPlaceViewModel(IPrinterAdapter printerAdapter) : base("FwArbelLoadCellsAndInPlaceViewModel")
        {
            if (printerAdapter == null) throw new ArgumentNullException(nameof(printerAdapter));
            _printerAdapter = printerAdapter;

            // Taken from the shared repository; a missing registration fails construction at once
            // rather than at the first property read.
            _simulatedMainBoardAdapter = InterfaceRepository.Get<ISimulatedMainBoardDeviceAdapter>();
            if (_simulatedMainBoardAdapter == null) throw new NullReferenceException("_simulatedMainBoardAdapter");

            // Subscribing here lets changes made on the board side, not only edits made through
            // this view model, reach the view.
            _simulatedMainBoardAdapter.PropertyChanged += OnMainBoardPropertyChanged;
        }

        public Color CartridgeActive0A00
        {
            // Converts the slot's Active flag into a colour the view can bind to directly:
            // GreenYellow when active, Black otherwise; slots 1 to 3 follow the same pattern.
            get => FwCartridges[0].Active ? Colors.GreenYellow : Colors.Black;
        }


        public Color CartridgeActive1A01
        {
            get => FwCartridges[1].Active ? Colors.GreenYellow : Colors.Black;
        }

        public Color CartridgeActive2A02
        {
            get => FwCartridges[2].Active ? Colors.GreenYellow : Colors.Black;
        }

        public Color CartridgeActive3A03
        {
            get => FwCartridges[3].Active ? Colors.GreenYellow : Colors.Black;
        }

        public bool CartridgeInPlace0A00
        {
            get
            {
                return FwCartridges[0].InPlace;
            }
            set
            {
                // The getter reads back from FwCartridges rather than a local field, so after this
                // call the view shows whatever the adapter stored for slot 0.
                _simulatedMainBoardAdapter.UpdateCartridgePresent(0, value);
                NotifyPropertyChanged();
            }
        }

        public bool CartridgeInPlace1A01
        {
            get
            {
                return FwCartridges[1].InPlace;
            }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(1, value);
                NotifyPropertyChanged();
            }
        }

        public bool CartridgeInPlace2A02
        {
            get
            {
                return FwCartridges[2].InPlace;
            }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(2, value);
                NotifyPropertyChanged();
            }
        }

        public bool CartridgeInPlace3A03
        {
            get
            {
                return FwCartridges[3].InPlace;
            }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(3, value);
                NotifyPropertyChanged();
            }
        }

        public uint LoadCellA2D0A00
        {
            get
            {
                return FwCartridges[0].LoadCellAtoD;
            }
            set
            {
                // The value goes to the adapter as the uint reading kept in LoadCellAtoD; this
                // view model does no scaling or range checking.
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(0, value);
                NotifyPropertyChanged();
            }
        }

        public uint LoadCellA2D1A01
        {
            get
            {
                return FwCartridges[1].LoadCellAtoD;
            }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(1, value);
                NotifyPropertyChanged();
            }
        }

        public uint LoadCellA2D2A02
        {
            get
            {
                return FwCartridges[2].LoadCellAtoD;
            }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(2, value);
                NotifyPropertyChanged();
            }
        }

        public uint LoadCellA2D3A03
        {
            get
            {
                return FwCartridges[3].LoadCellAtoD;
            }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(3, value);
                NotifyPropertyChanged();
            }
        }

        private void OnMainBoardPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as literal strings. The event carries only a name, not a
            // slot, so each matching name refreshes all four slots of its group; any other name is
            // ignored.
            if (e.PropertyName == "ActiveCartridge")
            {
                NotifyPropertyChanged("CartridgeActive0A00");
                NotifyPropertyChanged("CartridgeActive1A01");
                NotifyPropertyChanged("CartridgeActive2A02");
                NotifyPropertyChanged("CartridgeActive3A03");
            }
            else if (e.PropertyName == "UpdateCartridgePresent")
            {
                NotifyPropertyChanged("CartridgeInPlace0A00");
                NotifyPropertyChanged("CartridgeInPlace1A01");
                NotifyPropertyChanged("CartridgeInPlace2A02");
                NotifyPropertyChanged("CartridgeInPlace3A03");
            }
            else if (e.PropertyName == "UpdateCartridgeLoadCellA2D")
            {
                NotifyPropertyChanged("LoadCellA2D0A00");
                NotifyPropertyChanged("LoadCellA2D1A01");
                NotifyPropertyChanged("LoadCellA2D2A02");
                NotifyPropertyChanged("LoadCellA2D3A03");
            }
        }
    }
}
