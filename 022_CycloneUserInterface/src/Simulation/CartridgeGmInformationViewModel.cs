/*
 * Holds an editable copy of one simulated cartridge's record and writes each edit straight back to
 * the simulated adapter's cartridge array. The constructor resolves the adapter from
 * InterfaceRepository. SetCartridgePosition then chooses the array index and copies that entry's
 * values into the backing fields. After that, each property setter stores the new value, logs it
 * at Debug level and assigns it to the same array entry. SetCartridgePosition must therefore run
 * first; otherwise every write lands on index 0.
 */
using System;
using System.Globalization;
using Common.Business.Interfaces.Wrappers;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Utilities;
using Cyclone.Business;
using Cyclone.UserInterface.ViewModels;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.Simulation
{
    public class CartridgeGmInformationViewModel : ViewModelBase
    {
        private int _bay;
        private string _bayStr;
        private int _cartridge;
        private int _materialId;
        private int _weightMg;
        private int _initialWeight;
        private int _extraWeight;
        private int _leftoverWeight;
        private int _selfWeight;
        private string _expirationDate;
        private string _batchNumber;
        private string _serialNumber;
        private readonly ISimulatedGmApiWrapperAdapter _simulatedGmApiWrapperAdapter;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <returns> N/A </returns>
        public CartridgeGmInformationViewModel()
            : base("CartridgeGmInformationViewModel")
        {
            // The adapter comes from the shared repository rather than the constructor's
            // arguments; a missing registration stops construction at once instead of failing on
            // the first property access.
            _simulatedGmApiWrapperAdapter = InterfaceRepository.Get<ISimulatedGmApiWrapperAdapter>();
            if (_simulatedGmApiWrapperAdapter == null) throw new NullReferenceException("_simulatedGmApiWrapperAdapter");
        }

        // Accessor for the simulatedGmApiWrapper object
        private ICartridgeGmInfo[] GmCartridges
        {
            // Read through the adapter on every access, so reads and writes always target whatever
            // array the adapter holds at that moment.
            get => _simulatedGmApiWrapperAdapter.GmCartridges;
        }

        // Set the Bay and Cartridge position
        public void SetCartridgePosition(int channel, int bay, int cartridge)
        {
            _bay = bay;
            // Every setter below writes to GmCartridges[_cartridge], so this index decides which
            // entry later edits reach. An index outside the array's bounds throws
            // IndexOutOfRangeException on the first read below, after _bay and _cartridge have
            // already been changed.
            _cartridge = cartridge;
            _bayStr = "Upper";
            if (_bay == 1)
                _bayStr = "Lower";

            // Update the defaults
            _materialId = GmCartridges[cartridge].MaterialId;
            _batchNumber = GmCartridges[cartridge].BatchNumber;
            _serialNumber = GmCartridges[cartridge].SerialNumber;
            // Formatted as two-digit day, two-digit month and four-digit year, separated by
            // dashes, so the ExpirationDate setter can parse the same text back with ParseExact.
            _expirationDate = GmCartridges[cartridge].ExpirationDate.ToString("dd-MM-yyyy");
            _initialWeight = GmCartridges[cartridge].InitialWeight;
            _extraWeight = GmCartridges[cartridge].ExtraWeight;
            _leftoverWeight = GmCartridges[cartridge].LeftoverWeight;
            _selfWeight = GmCartridges[cartridge].SelfWeight;
            // The fields are assigned directly rather than through the setters, so loading a
            // position neither logs nor writes anything back to the adapter, and it raises no
            // property-change notifications.
            _weightMg = GmCartridges[cartridge].WeightCounter;
        }

        /// <summary>
        /// MaterialId
        /// </summary>
        public int MaterialId
        {
            get
            {
                return _materialId;
            }

            set
            {
                _materialId = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, MaterialId: {_materialId}");
                // Writes through to the adapter's entry at the index chosen by
                // SetCartridgePosition; the same store, log and write sequence repeats in each
                // setter below.
                GmCartridges[_cartridge].MaterialId = _materialId;
            }
        }

        /// <summary>
        /// WeightMg. The weight counter of the cartridge
        /// </summary>
        public int WeightMg
        {
            get
            {
                return _weightMg;
            }

            set
            {
                _weightMg = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, WeightMg (mg): {_weightMg}");
                // The view model's WeightMg maps onto the cartridge's WeightCounter, not onto a
                // property of the same name.
                GmCartridges[_cartridge].WeightCounter = _weightMg;
            }
        }

        /// <summary>
        /// InitialWeight. The initial weight of the cartridge
        /// </summary>
        public int InitialWeight
        {
            get
            {
                return _initialWeight;
            }

            set
            {
                _initialWeight = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, InitialWeight (mg): {_initialWeight}");
                GmCartridges[_cartridge].InitialWeight = _initialWeight;
            }
        }
        
        /// <summary>
        /// ExtraWeight.  Additional weight from the wire to the case
        /// </summary>
        public int ExtraWeight
        {
            get
            {
                return _extraWeight;
            }

            set
            {
                _extraWeight = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, ExtraWeight (mg): {_extraWeight}");
                GmCartridges[_cartridge].ExtraWeight = _extraWeight;
            }
        }

        /// <summary>
        /// LeftoverWeight. 
        /// </summary>
        public int LeftoverWeight
        {
            get
            {
                return _leftoverWeight;
            }

            set
            {
                _leftoverWeight = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, LeftoverWeight (mg): {_leftoverWeight}");
                GmCartridges[_cartridge].LeftoverWeight = _leftoverWeight;
            }
        }

        /// <summary>
        /// SelfWeight. Self weight of the cartridge. This is to insure there is a difference
        /// in the weight when doing the LeftoverWeight test
        /// </summary>
        public int SelfWeight
        {
            get
            {
                return _selfWeight;
            }

            set
            {
                _selfWeight = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, SelfWeight (mg): {_selfWeight}");
                GmCartridges[_cartridge].SelfWeight = _selfWeight;
            }
        }

        public string ExpirationDate
        {
            get
            {
                return _expirationDate;
            }
            set
            {
                _expirationDate = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, ExpirationDate (dd-MM-yyyy): {_expirationDate}");
                // _expirationDate is assigned and logged before parsing. Text that does not match
                // dd-MM-yyyy exactly, such as a single-digit day or month, throws FormatException.
                // The getter then returns the rejected text while the adapter keeps its old date.
                GmCartridges[_cartridge].ExpirationDate = DateTime.ParseExact(_expirationDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
            }
        }

        public string BatchNumber
        {
            get
            {
                return _batchNumber;
            }
            set
            {
                _batchNumber = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, BatchNumber: {_batchNumber}");
                GmCartridges[_cartridge].BatchNumber = _batchNumber;
            }
        }

        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
                Logger.Log(LogLevel.Debug, $"CartridgeGmInformation position: {_cartridge}, SerialNumber: {_serialNumber}");
                GmCartridges[_cartridge].SerialNumber = _serialNumber;
            }
        }
    }
}
