/*
 * Holds the observable state of one cartridge slot: identity strings, a load-cell reading, several
 * weights in milligrams, and flags. Every settable notifying property compares the incoming value
 * with its backing field and raises a change notification only when the value differs, so repeated
 * writes of the same value stay silent. Several read-only flags are not stored: they are computed
 * on each read from the CartridgeStatus bitmask or from AuthenticationStatus. Instances come from
 * a parameterless constructor, a copy constructor taking any ICartridgeInfo, or an index
 * constructor that fills in placeholder defaults. Properties marked JsonIgnore are left out when
 * Newtonsoft.Json serializes the object.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Linq;

using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

using Newtonsoft.Json;

using Common.Utilities;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Models
{
    public class CartridgeInfo : ModelBase, ICartridgeInfo
    {
        #region ICartridgeInfo
        /// <summary>
        /// Placeholder text for the string properties of a slot whose data has not been read.
        /// Because it is const, its value is fixed into every caller at compile time.
        /// </summary>
        public const string InitString = ServiceConsts.UnknownString;

        [Description("CartridgeIndex the cartridge is installed in")]
        public int CartridgeIndex
        {
            get { return _cartridgeIndex; }
            set 
            { 
                // The equality guard stops unchanged writes from raising PropertyChanged; every
                // notifying setter below follows the same pattern.
                if (_cartridgeIndex == value) return;
                _cartridgeIndex = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Is the cartridge active?")]
        public bool Active
        {
            get { return _active; }
            set 
            { 
                if (_active == value) return;
                _active = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Is the cartridge present?")]
        public bool Present
        {
            get { return _present; }
            set 
            { 
                if (_present == value) return;
                _present = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Is the cartridge authenticated?")]
        [JsonIgnore]
        public bool Authenticated
        {
            // Computed from AuthenticationStatus, so it has no setter or field of its own; its
            // change notification is raised by the AuthenticationStatus setter.
            get => AuthenticationStatus == GmAuthenticationStatus.Authenticated;
        }

        [Description("Is the cartridge enabled?")]
        public bool Enabled
        {
            get { return _enabled; }
            set 
            { 
                if (_enabled == value) return;
                _enabled = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Name of the material in the cartridge")]
        public string LicenseName
        {
            get { return _licenseName; }
            set 
            { 
                // Strings are compared by content, so assigning an equal string built elsewhere
                // does not notify.
                if (_licenseName == value) return;
                _licenseName = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Name of the expected material in the cartridge")]
        public string ExpectedMaterial
        {
            get { return _expectedMaterial; }
            set 
            { 
                if (_expectedMaterial == value) return;
                _expectedMaterial = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Id number for material in the cartridge")]
        public int Id
        {
            get { return _id; }
            set 
            { 
                if (_id == value) return;
                _id = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Serial number of cartridge")]
        public string SerialNumber
        {
            get { return _serialNumber; }
            set 
            { 
                if (_serialNumber == value) return;
                _serialNumber = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Expiration date of the cartridge")]
        public DateTime ExpirationDate
        {
            get { return _expirationDate; }
            set 
            { 
                if (_expirationDate == value) return;
                _expirationDate = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Batch number of the cartridge")]
        public string BatchNumber
        {
            get { return _batchNumber; }
            set 
            { 
                if (_batchNumber == value) return;
                _batchNumber = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The raw load-cell converter reading, in bits. It is unsigned, unlike the milligram
        /// weights, which are signed int.
        /// </summary>
        [Description("Load Cell A/D"), Units(Units.Bits)]
        public uint LoadCellAtoD
        {
            get { return _loadCellAtoD; }
            set 
            { 
                if (_loadCellAtoD == value) return;
                _loadCellAtoD = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Weight counter read from ID"), Units(Units.Mg)]
        public int WeightCounterMg
        {
            get { return _weightCounterMg; }
            set 
            { 
                if (_weightCounterMg == value) return;
                _weightCounterMg = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Kept out of JSON, so after a Newtonsoft.Json round trip this holds its default of 0
        /// until it is set again.
        /// </summary>
        [Description("Calculated cartridge Bruto weight from load cell"), Units(Units.Mg)]
        [JsonIgnore]
        public int CalculatedWeightMg
        {
            get { return _calculatedWeightMg; }
            set 
            { 
                if (_calculatedWeightMg == value) return;
                _calculatedWeightMg = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Material Net weight from load cell"), Units(Units.Mg)]
        public int NetWeightMg
        {
            get { return _netWeightMg; }
            set 
            { 
                if (_netWeightMg == value) return;
                _netWeightMg = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Also kept out of JSON, like Authenticated, IsExpected, IsExpired, IsAlmostExpired,
        /// IsUnlicensed, IsAlmostEmpty and IsMaterialAmountForWizard.
        /// </summary>
        [Description("Material Net weight for Wizard"), Units(Units.Mg)]
        [JsonIgnore]
        public int NetWeightForWizardMg
        {
            get { return _netWeightForWizardMg; }
            set 
            { 
                if (_netWeightForWizardMg == value) return;
                _netWeightForWizardMg = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Initial weight of the cartridge"), Units(Units.Mg)]
        public int InitialWeightMg
        {
            get { return _initialWeightMg; }
            set 
            { 
                if (_initialWeightMg == value) return;
                _initialWeightMg = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Leftover weight of the cartridge"), Units(Units.Mg)]
        public int LeftoverWeightMg
        {
            get { return _leftoverWeightMg; }
            set 
            { 
                if (_leftoverWeightMg == value) return;
                _leftoverWeightMg = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Self weight of the cartridge"), Units(Units.Mg)]
        public int SelfWeightMg
        {
            get { return _selfWeightMg; }
            set 
            { 
                if (_selfWeightMg == value) return;
                _selfWeightMg = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Extra weight of the cartridge"), Units(Units.Mg)]
        public int ExtraWeightMg
        {
            get { return _extraWeightMg; }
            set 
            { 
                if (_extraWeightMg == value) return;
                _extraWeightMg = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Expected"), Units(Units.None)]
        [JsonIgnore]
        public bool IsExpected
        {
            // True while the Unexpected bit is clear. For example, a status of AlmostEmpty
            // combined with Unexpected gives false here, while IsAlmostEmpty gives true.
            get => (CartridgeStatus & CartridgeErrorStatus.Unexpected) == 0;
        }

        [Description("Expired"), Units(Units.None)]
        [JsonIgnore]
        public bool IsExpired
        {
            // Unlike IsAlmostExpired, this is a stored field set independently of the
            // CartridgeStatus bits, so both flags can be true at once.
            get { return _isExpired; }
            set 
            { 
                if (_isExpired == value) return;
                _isExpired = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Is the cartridge almost expired?")]
        [JsonIgnore]
        public bool IsAlmostExpired
        {
            get => (CartridgeStatus & CartridgeErrorStatus.AlmostExpired) != 0;
        }

        [Description("Unlicensed"), Units(Units.None)]
        [JsonIgnore]
        public bool IsUnlicensed
        {
            // Reads the NotAuthenticated status bit, which is a separate value from
            // AuthenticationStatus; nothing in this class keeps the two in step.
            get => (CartridgeStatus & CartridgeErrorStatus.NotAuthenticated) != 0;
        }

        [Description("Cartridge Status"), Units(Units.None)]
        public CartridgeErrorStatus CartridgeStatus
        {
            get { return _cartridgeStatus; }
            set
            {
                // Changing the bitmask changes IsExpected, IsAlmostExpired, IsUnlicensed and
                // IsAlmostEmpty at once, yet only this property's name is notified. Bindings on
                // those flags must re-read them when this notification arrives.
                if (_cartridgeStatus == value) return;
                _cartridgeStatus = value;
                NotifyPropertyChanged();
            }
        }
        [Description("Is the cartridge almost empty?")]
        [JsonIgnore]
        public bool IsAlmostEmpty
        {
            // True whenever the AlmostEmpty bit is set, whatever other bits come with it.
            get => (CartridgeStatus & CartridgeErrorStatus.AlmostEmpty) != 0;
        }

        [Description("Is there enough amount of material to start a printing wizard?")]
        [JsonIgnore]
        public bool IsMaterialAmountForWizard
        {
            // A stored flag set by callers; nothing in this class derives it from the weights.
            get { return _isMaterialAmountForWizard; }
            set 
            { 
                if (_isMaterialAmountForWizard == value) return;
                _isMaterialAmountForWizard = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Current authentication state")]
        public GmAuthenticationStatus AuthenticationStatus
        {
            get { return _authenticationStatus; }
            set
            {
                if (value == _authenticationStatus)
                    return;

                _authenticationStatus = value;

                NotifyPropertyChanged();
                // Authenticated is derived from this value, so a second notification under its
                // name tells bindings to re-read it. Without this line they would keep showing the
                // old state.
                NotifyPropertyChanged(nameof(Authenticated));
            }
        }

        [Description("Is channel calibrated?")]
        public bool IsCalibrated
        {
            get { return _isCalibrated; }
            set
            {
                if (_isCalibrated == value) return;
                _isCalibrated = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Is load cell disconnected?")]
        public bool IsLoadCellDisconnected { get; set; }

        [Description("Is belong to an Active channel?")]
        public bool ActiveChannel
        {
            get { return _activeChannel; }
            set
            {
                if (_activeChannel == value) return;
                _activeChannel = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Is channel suspicous (Pump Timeout occured)?")]
        public bool IsSuspicious
        {
            get { return _suspicious; }
            set
            {
                if (_suspicious == value) return;
                _suspicious = value;
                NotifyPropertyChanged();
            }
        }

        public bool FillingTimeoutDetected
        {
            get { return _fillingTimeoutDetected; }
            set
            {
                if (_fillingTimeoutDetected == value) return;
                _fillingTimeoutDetected = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Also a plain auto-property with no notification. The index constructor stamps it with
        /// the construction time.
        /// </summary>
        [Description("Last loadcell A2D value update timestamp")]
        public DateTime LastLoadcellUpdate
        {
            get;
            set;
        }

        [Description("Usage Group of the material in the cartridge")]
        public uint UsageGroup
        {
            get { return _usageGroup; }
            set 
            { 
                if (_usageGroup == value) return;
                _usageGroup = value;
                NotifyPropertyChanged();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its C# default: strings null, numbers 0 (Id included) and enums at
        /// their zero value. This differs from the placeholders set by the index constructor.
        /// </summary>
        public CartridgeInfo()
        {
        }

        /// <summary>
        /// Copies each stored value from another ICartridgeInfo through the setters. The computed
        /// flags follow from the copied CartridgeStatus and AuthenticationStatus. A null info
        /// throws NullReferenceException at the first read.
        /// </summary>
        public CartridgeInfo(ICartridgeInfo info)
        {
            CartridgeIndex = info.CartridgeIndex;
            Active = info.Active;
            Present = info.Present;
            AuthenticationStatus = info.AuthenticationStatus;
            Enabled = info.Enabled;
            LicenseName = info.LicenseName;
            ExpectedMaterial = info.ExpectedMaterial;
            Id = info.Id;
            SerialNumber = info.SerialNumber;
            ExpirationDate = info.ExpirationDate;
            BatchNumber = info.BatchNumber;
            LoadCellAtoD = info.LoadCellAtoD;
            WeightCounterMg = info.WeightCounterMg;
            CalculatedWeightMg = info.CalculatedWeightMg;
            NetWeightMg = info.NetWeightMg;
            NetWeightForWizardMg = info.NetWeightForWizardMg;
            InitialWeightMg = info.InitialWeightMg;
            LeftoverWeightMg = info.LeftoverWeightMg;
            SelfWeightMg = info.SelfWeightMg;
            ExtraWeightMg = info.ExtraWeightMg;
            // Written to the field directly, so no CartridgeStatus notification is raised here.
            _cartridgeStatus = info.CartridgeStatus;
            IsExpired = info.IsExpired;
            IsMaterialAmountForWizard = info.IsMaterialAmountForWizard;
            IsCalibrated = info.IsCalibrated;
            ActiveChannel = info.ActiveChannel;
            IsSuspicious = info.IsSuspicious;
            FillingTimeoutDetected = info.FillingTimeoutDetected;
            UsageGroup = info.UsageGroup;
            LastLoadcellUpdate = info.LastLoadcellUpdate;
        }

        /// <summary>
        /// Builds an empty slot for the given index: flags false, Id -1, strings set to InitString,
        /// readings and weights 0, expiration DateTime.MinValue, status NoError and authentication
        /// Unknown. Writes of 0 or false match the field defaults and return early without
        /// notifying.
        /// </summary>
        public CartridgeInfo(int cartridgeIndex)
        {
            CartridgeIndex = cartridgeIndex;
            Active = false;
            Present = false;
            AuthenticationStatus = GmAuthenticationStatus.Unknown;
            Enabled = false;
            LicenseName = InitString;
            ExpectedMaterial = InitString;
            // Id starts at -1 rather than 0, so a fresh slot never matches material id 0.
            Id = -1;
            SerialNumber = InitString;
            ExpirationDate = default(DateTime);
            BatchNumber = InitString;
            LoadCellAtoD = 0;
            WeightCounterMg = 0;
            CalculatedWeightMg = 0;
            NetWeightMg = 0;
            NetWeightForWizardMg = 0;
            InitialWeightMg = 0;
            LeftoverWeightMg = 0;
            SelfWeightMg = 0;
            ExtraWeightMg = 0;
            IsSuspicious = false;
            FillingTimeoutDetected = false;
            // These three values are assigned at field level, so they raise no notifications.
            _cartridgeStatus = CartridgeErrorStatus.NoError;
            _isMaterialAmountForWizard = false;
            _isCalibrated = false;
            UsageGroup = 0;
            // Local time of construction, not UTC.
            LastLoadcellUpdate = DateTime.Now;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Backing fields for the notifying properties: each is read by its getter and written by
        /// its setter after the equality check.
        /// </summary>
        int _cartridgeIndex;
        bool _active;
        bool _present;
        GmAuthenticationStatus _authenticationStatus;
        bool _enabled;
        string _licenseName, _expectedMaterial;
        int _id;
        string _serialNumber;
        DateTime _expirationDate;
        string _batchNumber;
        uint _loadCellAtoD;
        int _weightCounterMg;
        int _calculatedWeightMg;
        int _netWeightMg;
        int _netWeightForWizardMg;
        int _initialWeightMg;
        int _leftoverWeightMg;
        int _selfWeightMg;
        int _extraWeightMg;
        CartridgeErrorStatus _cartridgeStatus;
        bool _isExpired;
        bool _isMaterialAmountForWizard;
        bool _isCalibrated;
        bool _activeChannel;
        bool _suspicious;
        bool _fillingTimeoutDetected;
        uint _usageGroup;
        #endregion

    }
}
