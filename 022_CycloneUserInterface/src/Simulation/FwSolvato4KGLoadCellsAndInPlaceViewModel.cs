/*
 * Exposes six simulated firmware cartridges from the main board simulator to a WPF view. For each
 * cartridge it offers an active indicator color, an in-place flag and a load cell A/D reading.
 * Reads go straight to the board adapter's FwCartridges array at indices 0 to 5. Writes go through
 * the adapter's update methods first, and only then is a change notification raised. The
 * constructor fetches the adapter from InterfaceRepository and subscribes to its PropertyChanged
 * event, so board-side changes reach the view through OnMainBoardPropertyChanged, which maps each
 * board event name to the group of six properties it affects.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using Jaldetia.Common.Utilities;
using Common.CommandClient.Interfaces;
using Common.Hardware.Simulation.Devices;
using Common.Utilities;
using Cyclone.UserInterface.ViewModels;
using System.Diagnostics.CodeAnalysis;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Bindings and the change handler both refer to properties by literal strings, so each string
    /// in OnMainBoardPropertyChanged must match a property name below exactly or that refresh is
    /// silently lost.
    /// </summary>
    public class FwSolvato4KGLoadCellsAndInPlaceViewModel : ViewModelBase
    {
        #region Fields


        private readonly IPrinterAdapter _printerAdapter;

        /// <summary>
        /// Assigned only in the constructor. Every property reads and writes cartridge state
        /// through it, so the board adapter holds the values and this view model keeps no copy of
        /// its own.
        /// </summary>
        private ISimulatedMainBoardDeviceAdapter _simulatedMainBoardAdapter;
        #endregion

        #region Constructor

        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this constructor or add initialization statements to the constructor.")]
        public FwSolvato4KGLoadCellsAndInPlaceViewModel(IPrinterAdapter printerAdapter)
            : base("FwSolvato4KGLoadCellsAndInPlaceViewModel")
        {
            // A null printer adapter stops construction with ArgumentNullException, so the field
            // is not left null.
            if (printerAdapter == null)
                throw new ArgumentNullException("printerAdapter");
            _printerAdapter = printerAdapter;

            // The board adapter comes from the InterfaceRepository lookup rather than a parameter,
            // so it must be registered before this view model is built. A null result throws
            // NullReferenceException and no instance is created.
            _simulatedMainBoardAdapter = InterfaceRepository.Get<ISimulatedMainBoardDeviceAdapter>();
            if (_simulatedMainBoardAdapter == null)
                throw new NullReferenceException("_simulatedMainBoardAdapter");
            // This subscription is the only path in this class by which the read-only
            // CartridgeActive colors are refreshed, since they have no setters.
            _simulatedMainBoardAdapter.PropertyChanged += OnMainBoardPropertyChanged;


        }
        #endregion

        #region Properties

        /// <summary>
        /// Evaluated on each access, so every getter sees whatever array the adapter currently
        /// returns. The array needs at least six elements or the getters below throw
        /// IndexOutOfRangeException.
        /// </summary>
        private SimulatedMainBoardDevice.FwCartridge[] FwCartridges => _simulatedMainBoardAdapter.FwCartridges;

        // A00
        public Color CartridgeActive0A00 => FwCartridges[0].Active ? Colors.GreenYellow : Colors.Black;

        // A01
        public Color CartridgeActive1A01 => FwCartridges[1].Active ? Colors.GreenYellow : Colors.Black;

        // A02
        public Color CartridgeActive2A02 => FwCartridges[2].Active ? Colors.GreenYellow : Colors.Black;

        // A03
        public Color CartridgeActive3A03 => FwCartridges[3].Active ? Colors.GreenYellow : Colors.Black;

        // A04
        public Color CartridgeActive4A04 => FwCartridges[4].Active ? Colors.GreenYellow : Colors.Black;

        // A05
        public Color CartridgeActive5A05 => FwCartridges[5].Active ? Colors.GreenYellow : Colors.Black;

        // A00
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace0A00
        {
            // Index 0 pairs with the A00 suffix, and the pattern continues to index 5 with A05.
            get { return FwCartridges[0].InPlace; }
            set
            {
                // The board is updated before notifying, so a binding that re-reads this property
                // after the notification gets the new value from FwCartridges[0].
                _simulatedMainBoardAdapter.UpdateCartridgePresent(0, value);
                // Passes string.Empty in the position where OnMainBoardPropertyChanged passes a
                // property name. Refreshes of this property by name come through the handler when
                // the board reports UpdateCartridgePresent.
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace0A00");
            }
        }

        // A01
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace1A01
        {
            get { return FwCartridges[1].InPlace; }
            set
            {
                // Same order as the A00 setter: write the board at index 1 first, then notify.
                _simulatedMainBoardAdapter.UpdateCartridgePresent(1, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace1A01");
            }
        }

        // A02
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace2A02
        {
            get { return FwCartridges[2].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(2, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace2A02");
            }
        }

        // A03
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace3A03
        {
            get { return FwCartridges[3].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(3, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace3A03");
            }
        }

        // A04
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace4A04
        {
            get { return FwCartridges[4].InPlace; }
            set
            {
                // Index 4 on the board pairs with the A04 name. A mismatch here would show one
                // cartridge's state under another's label.
                _simulatedMainBoardAdapter.UpdateCartridgePresent(4, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace4A04");
            }
        }

        // A05
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace5A05
        {
            get { return FwCartridges[5].InPlace; }
            set
            {
                // Index 5 is the highest cartridge this view model reads or writes.
                _simulatedMainBoardAdapter.UpdateCartridgePresent(5, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace5A05");
            }
        }

        // A00
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D0A00
        {
            // The board value is returned unchanged. No range check happens here.
            get { return FwCartridges[0].LoadCellAtoD; }
            // The uint type keeps negative readings out. The value is handed to
            // UpdateCartridgeLoadCellA2D unchanged, with no scaling or clamping here.
            set
            {
                // The board is written before the notification, matching the in-place setters, so
                // a re-read returns the stored reading.
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(0, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D0A00");
            }
        }

        // A01
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D1A01
        {
            get { return FwCartridges[1].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(1, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D1A01");
            }
        }

        // A02
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D2A02
        {
            get { return FwCartridges[2].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(2, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D2A02");
            }
        }

        // A03
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D3A03
        {
            get { return FwCartridges[3].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(3, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D3A03");
            }
        }

        // A04
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D4A04
        {
            get { return FwCartridges[4].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(4, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D4A04");
            }
        }

        // A05
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D5A05
        {
            get { return FwCartridges[5].LoadCellAtoD; }
            set
            {
                // Last load cell setter. It writes index 5 and then notifies with the
                // LoadCellA2D5A05 name.
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(5, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D5A05");
            }
        }
        #endregion

        #region Hooks for checking against Main Board changes
        /// <summary>
        /// Dispatches on the board's event name. Each recognized name refreshes all six properties
        /// of one group, not only the cartridge that changed, and any other name is ignored. For
        /// example, an ActiveCartridge event re-evaluates all six colors, each turning GreenYellow
        /// if its Active flag is set and Black otherwise.
        /// </summary>
        private void OnMainBoardPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An exact, case-sensitive string match, so these names must equal the ones the board
            // adapter raises.
            if (e.PropertyName == "ActiveCartridge")
            {
                // The second argument names this handler as the caller for every notification
                // below.
                NotifyPropertyChanged("CartridgeActive0A00", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive1A01", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive2A02", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive3A03", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive4A04", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive5A05", "OnMainBoardPropertyChanged");
            }
            else if (e.PropertyName == "UpdateCartridgePresent")
            {
                // Raised for an UpdateCartridgePresent event from the board, whichever cartridge
                // changed, so all six in-place checkboxes re-read FwCartridges.
                NotifyPropertyChanged("CartridgeInPlace0A00", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace1A01", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace2A02", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace3A03", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace4A04", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace5A05", "OnMainBoardPropertyChanged");
            }
            else if (e.PropertyName == "UpdateCartridgeLoadCellA2D")
            {
                // All six load cell readings are re-read together, even when only one index was
                // updated on the board.
                NotifyPropertyChanged("LoadCellA2D0A00", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D1A01", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D2A02", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D3A03", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D4A04", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D5A05", "OnMainBoardPropertyChanged");
            }
        }
        #endregion

    }
}
