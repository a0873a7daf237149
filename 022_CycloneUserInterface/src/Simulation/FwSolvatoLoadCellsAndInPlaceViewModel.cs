/*
 * Exposes twelve simulated firmware cartridges from the main board simulator to a WPF view. Each
 * cartridge has an active indicator color, an in-place flag and a load cell A/D reading. The
 * twelve board indices are grouped into six numbered pairs with an A and a B side. Reads go
 * straight to the board adapter's FwCartridges array. Writes call the adapter's update methods
 * before raising a change notification. The constructor resolves the adapter from
 * InterfaceRepository and subscribes to its PropertyChanged event, and OnMainBoardPropertyChanged
 * then refreshes whole property groups by name when the board reports a change.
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
    /// Property names follow one pattern: board index n gets pair number n/2, letter A for even n
    /// or B for odd n, then n as two digits. For example, index 7 becomes 3B07 and index 10 becomes
    /// 5A10. Each setter and each string in the handler relies on that pairing.
    /// </summary>
    public class FwSolvatoLoadCellsAndInPlaceViewModel : ViewModelBase
    {
        #region Fields


        private readonly IPrinterAdapter _printerAdapter;

        /// <summary>
        /// Assigned only in the constructor. All cartridge reads and writes pass through it, so the
        /// board adapter owns the state and this class holds none.
        /// </summary>
        private ISimulatedMainBoardDeviceAdapter _simulatedMainBoardAdapter;
        #endregion

        #region Constructor

        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this constructor or add initialization statements to the constructor.")]
        public FwSolvatoLoadCellsAndInPlaceViewModel(IPrinterAdapter printerAdapter)
            : base("FwSolvatoLoadCellsAndInPlaceViewModel")
        {
            // A null printer adapter throws ArgumentNullException before anything else is set up.
            if (printerAdapter == null)
                throw new ArgumentNullException("printerAdapter");
            _printerAdapter = printerAdapter;

            // The adapter must already be registered in InterfaceRepository. A null lookup throws
            // NullReferenceException, so a half-built view model with no board is never returned.
            _simulatedMainBoardAdapter = InterfaceRepository.Get<ISimulatedMainBoardDeviceAdapter>();
            if (_simulatedMainBoardAdapter == null)
                throw new NullReferenceException("_simulatedMainBoardAdapter");
            // Without this subscription, the read-only CartridgeActive colors would never be
            // refreshed, since nothing else in this class notifies for them.
            _simulatedMainBoardAdapter.PropertyChanged += OnMainBoardPropertyChanged;


        }
        #endregion

        #region Properties

        /// <summary>
        /// Re-read from the adapter on each access. The array needs at least twelve elements or
        /// getters for the higher indices throw IndexOutOfRangeException.
        /// </summary>
        private SimulatedMainBoardDevice.FwCartridge[] FwCartridges => _simulatedMainBoardAdapter.FwCartridges;

        // A00
        public Color CartridgeActive0A00 => FwCartridges[0].Active ? Colors.GreenYellow : Colors.Black;

        // B01
        public Color CartridgeActive0B01 => FwCartridges[1].Active ? Colors.GreenYellow : Colors.Black;

        // A02
        public Color CartridgeActive1A02 => FwCartridges[2].Active ? Colors.GreenYellow : Colors.Black;

        // B03
        public Color CartridgeActive1B03 => FwCartridges[3].Active ? Colors.GreenYellow : Colors.Black;

        // A04
        public Color CartridgeActive2A04 => FwCartridges[4].Active ? Colors.GreenYellow : Colors.Black;

        // B05
        public Color CartridgeActive2B05 => FwCartridges[5].Active ? Colors.GreenYellow : Colors.Black;

        // A06
        public Color CartridgeActive3A06 => FwCartridges[6].Active ? Colors.GreenYellow : Colors.Black;

        // B07
        public Color CartridgeActive3B07 => FwCartridges[7].Active ? Colors.GreenYellow : Colors.Black;

        // A08
        public Color CartridgeActive4A08 => FwCartridges[8].Active ? Colors.GreenYellow : Colors.Black;

        // B09
        public Color CartridgeActive4B09 => FwCartridges[9].Active ? Colors.GreenYellow : Colors.Black;

        // A10
        public Color CartridgeActive5A10 => FwCartridges[10].Active ? Colors.GreenYellow : Colors.Black;

        // B11
        public Color CartridgeActive5B11 => FwCartridges[11].Active ? Colors.GreenYellow : Colors.Black;

        // A00
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace0A00
        {
            // Index 0 is the A side of pair 0.
            get { return FwCartridges[0].InPlace; }
            set
            {
                // The board is written first, so the notification that follows lets a binding
                // re-read the updated FwCartridges[0].
                _simulatedMainBoardAdapter.UpdateCartridgePresent(0, value);
                // Passes string.Empty where the handler passes a property name. A by-name refresh
                // of this property comes through OnMainBoardPropertyChanged when the board raises
                // UpdateCartridgePresent.
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace0A00");
            }
        }

        // B01
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace0B01
        {
            // Index 1 is the B side of pair 0: odd index, so B, and 1/2 gives pair 0.
            get { return FwCartridges[1].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(1, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace0B01");
            }
        }

        // A02
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace1A02
        {
            // Index 2 starts pair 1 on the A side. Each pair covers two consecutive board indices.
            get { return FwCartridges[2].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(2, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace1A02");
            }
        }

        // B03
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace1B03
        {
            // Index 3 gives 3/2 = 1 with an odd remainder, hence pair 1, side B.
            get { return FwCartridges[3].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(3, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace1B03");
            }
        }

        // A04
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace2A04
        {
            get { return FwCartridges[4].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(4, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace2A04");
            }
        }

        // B05
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace2B05
        {
            // Index 5 is pair 2, side B.
            get { return FwCartridges[5].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(5, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace2B05");
            }
        }

        // A06
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace3A06
        {
            // Index 6 is pair 3, side A.
            get { return FwCartridges[6].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(6, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace3A06");
            }
        }

        // B07
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace3B07
        {
            // Index 7 is pair 3, side B.
            get { return FwCartridges[7].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(7, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace3B07");
            }
        }

        // A08
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace4A08
        {
            // Index 8 is pair 4, side A.
            get { return FwCartridges[8].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(8, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace4A08");
            }
        }

        // B09
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace4B09
        {
            // Index 9 is pair 4, side B.
            get { return FwCartridges[9].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(9, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace4B09");
            }
        }

        // A10
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace5A10
        {
            // Index 10 is pair 5, side A. The two-digit suffix is what keeps 10 and 11 distinct
            // from the single-digit pair number.
            get { return FwCartridges[10].InPlace; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgePresent(10, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace5A10");
            }
        }

        // B11
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public bool CartridgeInPlace5B11
        {
            // Index 11 is the highest cartridge exposed, pair 5, side B.
            get { return FwCartridges[11].InPlace; }
            set
            {
                // Writes index 11 on the board. A wrong index here would change another cartridge
                // while this checkbox kept showing the old value.
                _simulatedMainBoardAdapter.UpdateCartridgePresent(11, value);
                NotifyPropertyChanged(string.Empty, "CartridgeInPlace5B11");
            }
        }

        // A00
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D0A00
        {
            // The board value is returned unchanged. No range check happens here.
            get { return FwCartridges[0].LoadCellAtoD; }
            // The uint parameter rules out negative readings. The value reaches the board unscaled
            // and unclamped.
            set
            {
                // Written to the board before notifying, so a re-read after the notification
                // returns the stored reading.
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(0, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D0A00");
            }
        }

        // B01
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D0B01
        {
            // Index 1 is the B side of pair 0, matching CartridgeInPlace0B01.
            get { return FwCartridges[1].LoadCellAtoD; }
            set
            {
                // Same index as CartridgeInPlace0B01's setter, so a cartridge's load cell and
                // in-place flag always refer to one board slot.
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(1, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D0B01");
            }
        }

        // A02
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D1A02
        {
            get { return FwCartridges[2].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(2, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D1A02");
            }
        }

        // B03
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D1B03
        {
            // Index 3 is pair 1, side B.
            get { return FwCartridges[3].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(3, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D1B03");
            }
        }

        // A04
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D2A04
        {
            // Index 4 is pair 2, side A.
            get { return FwCartridges[4].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(4, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D2A04");
            }
        }

        // B05
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D2B05
        {
            get { return FwCartridges[5].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(5, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D2B05");
            }
        }

        // A06
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D3A06
        {
            // Index 6 is pair 3, side A.
            get { return FwCartridges[6].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(6, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D3A06");
            }
        }

        // B07
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D3B07
        {
            get { return FwCartridges[7].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(7, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D3B07");
            }
        }

        // A08
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D4A08
        {
            // Index 8 is pair 4, side A.
            get { return FwCartridges[8].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(8, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D4A08");
            }
        }

        // B09
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D4B09
        {
            get { return FwCartridges[9].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(9, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D4B09");
            }
        }

        // A10
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D5A10
        {
            // Index 10 is pair 5, side A.
            get { return FwCartridges[10].LoadCellAtoD; }
            set
            {
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(10, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D5A10");
            }
        }

        // B11
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "WARNING - Do NOT rename this member.")]
        public uint LoadCellA2D5B11
        {
            // Index 11 is pair 5, side B, the last load cell exposed.
            get { return FwCartridges[11].LoadCellAtoD; }
            set
            {
                // Writes index 11, then notifies with the LoadCellA2D5B11 name.
                _simulatedMainBoardAdapter.UpdateCartridgeLoadCellA2D(11, value);
                NotifyPropertyChanged(string.Empty, "LoadCellA2D5B11");
            }
        }
        #endregion

        #region Hooks for checking against Main Board changes
        /// <summary>
        /// Maps each board event name to one group of twelve properties and refreshes the whole
        /// group, whichever cartridge changed. Names other than the three checked here are ignored.
        /// For example, an UpdateCartridgeLoadCellA2D event re-reads all twelve load cell values
        /// from FwCartridges.
        /// </summary>
        private void OnMainBoardPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An exact, case-sensitive comparison, so the board adapter must raise these literal
            // names.
            if (e.PropertyName == "ActiveCartridge")
            {
                // The A sides, indices 0, 2, 4, 6, 8 and 10, are notified first.
                NotifyPropertyChanged("CartridgeActive0A00", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive1A02", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive2A04", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive3A06", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive4A08", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive5A10", "OnMainBoardPropertyChanged");

                // The B sides, indices 1, 3, 5, 7, 9 and 11, follow. Together with the A sides,
                // all twelve colors are re-read, each GreenYellow if Active and Black if not.
                NotifyPropertyChanged("CartridgeActive0B01", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive1B03", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive2B05", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive3B07", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive4B09", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeActive5B11", "OnMainBoardPropertyChanged");
            }
            else if (e.PropertyName == "UpdateCartridgePresent")
            {
                // In-place notifications go in board index order, 0 through 11, alternating A and
                // B within each pair.
                NotifyPropertyChanged("CartridgeInPlace0A00", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace0B01", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace1A02", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace1B03", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace2A04", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace2B05", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace3A06", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace3B07", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace4A08", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace4B09", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace5A10", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("CartridgeInPlace5B11", "OnMainBoardPropertyChanged");
            }
            else if (e.PropertyName == "UpdateCartridgeLoadCellA2D")
            {
                // Load cell notifications also go in board index order, so all twelve readings are
                // re-read together.
                NotifyPropertyChanged("LoadCellA2D0A00", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D0B01", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D1A02", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D1B03", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D2A04", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D2B05", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D3A06", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D3B07", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D4A08", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D4B09", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D5A10", "OnMainBoardPropertyChanged");
                NotifyPropertyChanged("LoadCellA2D5B11", "OnMainBoardPropertyChanged");
            }
        }
        #endregion

    }
}
