using Common.Business.Constants;
using Common.Business.Resources;
using System.ComponentModel;
using Common.Business.Interfaces.Models;
using Common.Services;
using Common.CommandClient.Interfaces;
using Jaldetia.Common.DataAccess.Interfaces;
using Common.DataAccess.Interfaces;
using Cyclone.UserInterface.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Cyclone.UserInterface.Components.Resources;
using Cyclone.UserInterface.Business.Models;
using System;
using Common.Business;
using System.Globalization;
using Jaldetia.Common.Utilities.Helpers;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// Retrieves weighting and usage stats from MaterialManager and presents a
    /// ViewModel to the Views
    /// <seealso cref="Cyclone.MaterialManager"/>
    /// This adapts the Material in MaterialManager for UI display
    /// </summary>
    public class ChannelMaterialViewModel : ViewModelBase, IChannelMaterialViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Nulled by Dispose to mark the instance as unsubscribed, so Dispose can be called more
        /// than once.
        /// </summary>
        private IMaterialManagerAdapter _materialManagerAdapter;

        /// <summary>
        /// Private backing field for Active (see below).
        /// </summary>
        private bool _active;

        /// <summary>
        /// Private backing field for Present (see below).
        /// </summary>
        private bool _present;

        /// <summary>
        /// Private backing field for Authenticated (see below).
        /// </summary>
        private bool _authenticated;

        /// <summary>
        /// Private backing field for Enabled (see below).
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Private backing field for Name (see below).
        /// </summary>
        private string _name;

        /// <summary>
        /// Private backing field for SerialNumber (see below).
        /// </summary>
        private string _serialNumber;

        /// <summary>
        /// Private backing field for ExpirationDate (see below).
        /// </summary>
        private string _expirationDate;

        /// <summary>
        /// Private backing field for batch number (see below).
        /// </summary>
        private string _batchNumber;

        /// <summary>
        /// Private backing field for LoadCellAtoD  (see below).
        /// </summary>
        private uint _loadCellAtoD;

        /// <summary>
        /// Private backing field for WeightCounterMg (see below).
        /// </summary>
        private int _weightCounterMg;

        /// <summary>
        /// Private backing field for CurrentRawWeightMg.
        /// </summary>
        private int _currentRawWeightMg;

        /// <summary>
        /// Private backing field for NetWeightMg.
        /// </summary>
        private int _netWeightMg;

        /// <summary>
        /// Private backing field for InitialWeightMg (see below).
        /// </summary>
        private int _initialWeightMg;

        /// <summary>
        /// Private backing field for ExtraWeightMg (see below).
        /// </summary>
        private int _extraWeightMg;

        /// <summary>
        /// Private backing field for LeftoverWeightMg (see below).
        /// </summary>
        private int _leftoverWeightMg;

        /// <summary>
        /// Private backing field for SelfWeightMg (see below).
        /// </summary>
        private int _selfWeightMg;

        /// <summary>
        /// Private backing field for MaterialId (see below).
        /// </summary>
        private int _materialId;

        /// <summary>
        /// Private backing field for CureFactor (see below).
        /// </summary>
        private float _cureFactor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelMaterialViewModel"/> class.
        /// </summary>
        /// <param name="cartridge">Cartridge Number</param>
        /// <param name="materialManagerAdapter">Plumbing: <see cref="IMaterialManagerAdapter"/></param>
        public ChannelMaterialViewModel(int cartridge, IMaterialManagerAdapter materialManagerAdapter)
            : base("ChannelMaterialViewModel")
        {
            if (materialManagerAdapter == null)
                throw new ArgumentNullException(nameof(materialManagerAdapter));

            Cartridge = cartridge;
            _materialManagerAdapter = materialManagerAdapter;
            // Both handlers are attached before the first read, so a change raised after this
            // point is applied rather than lost.
            _materialManagerAdapter.CartridgeChanged += OnMaterialManagerCartridgeChanged;
            _materialManagerAdapter.ActiveCartridgeChanged += OnMaterialManagerActiveCartridgeChanged;
            // The adapter may return null for a channel with no material; Update then leaves every
            // field at its default.
            var material = _materialManagerAdapter.GetMaterialForChannel(Cartridge);
            Update(material);
            // Active is set separately from Update, because afterwards it changes only through
            // ActiveCartridgeChanged, never through CartridgeChanged.
            Active = material?.CartridgeInfo.Active ?? false;
        }

        /// <summary>
        /// Gets supply cartridge assigned to this channel
        /// </summary>
        /// <value>The cartridge.</value>
        public int Cartridge { get; }

        /// <summary>
        /// Gets a value indicating whether channel is the active channel of the MaterialManager.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        public bool Active
        {
            get
            {
                return _active;
            }

            private set
            {
                if (_active == value)
                {
                    return;
                }

                _active = value;
                // An empty property name tells WPF bindings that every property changed, so any
                // one change re-reads the whole row. The equality guard above keeps unchanged
                // values from raising this.
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether channel's material is present in receptacle.
        /// </summary>
        /// <value><c>true</c> if present; otherwise, <c>false</c>.</value>
        public bool Present
        {
            get
            {
                return _present;
            }

            private set
            {
                if (_present == value)
                {
                    return;
                }

                _present = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether channel's material is authenticated.
        /// </summary>
        /// <value><c>true</c> if authenticated; otherwise, <c>false</c>.</value>
        public bool Authenticated
        {
            get
            {
                return _authenticated;
            }

            private set
            {
                if (_authenticated == value)
                {
                    return;
                }

                _authenticated = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether channel's material is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            // This setter is public, but Update overwrites it with the cartridge value on every
            // CartridgeChanged event for this channel.
            set
            {
                if (value == _enabled)
                {
                    return;
                }

                _enabled = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return _name;
            }

            // Public like Enabled, and replaced by the composed name on the next update for this
            // channel.
            set
            {
                if (value == _name)
                {
                    return;
                }

                _name = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }

            private set
            {
                if (_serialNumber == value)
                {
                    return;
                }

                _serialNumber = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material expiration date.
        /// </summary>
        /// <value>The expiration date.</value>
        public string ExpirationDate
        {
            get
            {
                return _expirationDate;
            }

            private set
            {
                if (_expirationDate == value)
                {
                    return;
                }

                _expirationDate = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material batch number.
        /// </summary>
        /// <value>The batch number.</value>
        public string BatchNumber
        {
            get
            {
                return _batchNumber;
            }

            private set
            {
                if (_batchNumber == value)
                {
                    return;
                }

                _batchNumber = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material weight in milligrams queried in real-time
        /// by <see cref="IMaterialManagerAdapter"/>
        /// </summary>
        /// <value>The current raw weight mg.</value>
        public int CurrentRawWeightMg
        {
            get
            {
                return _currentRawWeightMg;
            }

            // Filled from CalculatedWeightMg, not from a field named raw weight.
            private set
            {
                if (_currentRawWeightMg == value)
                {
                    return;
                }

                _currentRawWeightMg = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material net weight in milligrams caluculated by <see cref="ILiquidManager"/>
        /// </summary>
        /// <value>The net weight mg.</value>
        public int NetWeightMg
        {
            get
            {
                return _netWeightMg;
            }

            private set
            {
                if (_netWeightMg == value)
                {
                    return;
                }

                _netWeightMg = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material A to D value queried in real-time
        /// by <see cref="IMaterialManager"/>
        /// </summary>
        /// <value>The load cell A to D.</value>
        public uint LoadCellAtoD
        {
            get
            {
                return _loadCellAtoD;
            }

            // Unsigned, unlike the weight fields, which are signed ints and may go negative.
            private set
            {
                if (_loadCellAtoD == value)
                {
                    return;
                }

                _loadCellAtoD = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material weight counter in milligrams queried in real-time
        /// by <see cref="IMaterialManagerAdapter"/>
        /// </summary>
        /// <value>The weight counter mg.</value>
        public int WeightCounterMg
        {
            get
            {
                return _weightCounterMg;
            }

            private set
            {
                if (_weightCounterMg == value)
                {
                    return;
                }

                _weightCounterMg = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material Initial weight in milligrams caluculated by <see cref="ILiquidManager"/>
        /// </summary>
        /// <value>The initial weight mg.</value>
        public int InitialWeightMg
        {
            get
            {
                return _initialWeightMg;
            }

            private set
            {
                if (_initialWeightMg == value)
                {
                    return;
                }

                _initialWeightMg = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material Extra weight in milligrams caluculated by <see cref="ILiquidManager"/>
        /// </summary>
        /// <value>The extra weight mg.</value>
        public int ExtraWeightMg
        {
            get
            {
                return _extraWeightMg;
            }

            private set
            {
                if (_extraWeightMg == value)
                {
                    return;
                }

                _extraWeightMg = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material Leftover weight in milligrams caluculated by <see cref="ILiquidManager"/>
        /// </summary>
        /// <value>The leftover weight mg.</value>
        public int LeftoverWeightMg
        {
            get
            {
                return _leftoverWeightMg;
            }

            private set
            {
                if (_leftoverWeightMg == value)
                {
                    return;
                }

                _leftoverWeightMg = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material Self weight in milligrams caluculated by <see cref="ILiquidManager"/>
        /// </summary>
        /// <value>The self weight mg.</value>
        public int SelfWeightMg
        {
            get
            {
                return _selfWeightMg;
            }

            private set
            {
                if (_selfWeightMg == value)
                {
                    return;
                }

                _selfWeightMg = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets channel's material Id 
        /// </summary>
        /// <value>The Material Id.</value>
        public int MaterialId
        {
            get
            {
                return _materialId;
            }

            private set
            {
                if (_materialId == value)
                {
                    return;
                }

                _materialId = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        ///Informtion about amount of cure
        /// </summary>
        /// <value>The cure factor.</value>
        public float CureFactor
        {
            get
            {
                return _cureFactor;
            }

            private set
            {
                // Float values are compared with a precision tolerance, so tiny rounding
                // differences do not cause a refresh of every binding.
                if (value.Equals7DigitPrecision(_cureFactor))
                {
                    return;
                }

                _cureFactor = value;
                NotifyPropertyChanged(string.Empty);
                
            }
        }

        /// <summary>
        /// Unregister from the event listeners.
        /// </summary>
        [SuppressMessage("Qualification", "CA2213", Justification = "Not using IDisposable.")]
        public void Dispose()
        {
            // The adapter is never disposed here, only unsubscribed; it is shared with other
            // channels and owned elsewhere.
            if (_materialManagerAdapter != null)
            {
                _materialManagerAdapter.CartridgeChanged -= OnMaterialManagerCartridgeChanged;
                _materialManagerAdapter.ActiveCartridgeChanged -= OnMaterialManagerActiveCartridgeChanged;
                _materialManagerAdapter = null;
            }
        }

        /// <summary>
        /// Refreshes this instance with the current values for the given channel.
        /// </summary>
        /// <param name="material">The material to use to update the model</param>
        private void Update(IMaterial material)
        {
            // A null material changes nothing, so the previous values stay on show instead of
            // being cleared.
            if (material != null)
            {
                // Built as in: "Resin [ID=3] <Clear>" for license name Resin, id 3 and expected
                // material Clear.
                Name = $"{material.CartridgeInfo.LicenseName} [ID={material.CartridgeInfo.Id}] <{material.CartridgeInfo.ExpectedMaterial}>";
                Present = material.CartridgeInfo.Present;
                Authenticated = material.CartridgeInfo.Authenticated;
                Enabled = material.CartridgeInfo.Enabled;
                SerialNumber = material.CartridgeInfo.SerialNumber;
                // Formatted in the short date pattern of the current culture, so the text differs
                // between locales, for instance 31/12/2025 against 12/31/2025.
                ExpirationDate = material.CartridgeInfo.ExpirationDate.ToString("d", CultureInfo.CurrentCulture);
                BatchNumber = material.CartridgeInfo.BatchNumber;
                LoadCellAtoD = material.CartridgeInfo.LoadCellAtoD;
                WeightCounterMg = material.CartridgeInfo.WeightCounterMg;
                // Each assignment may raise its own change notification, so one update can refresh
                // the bindings up to once per changed property.
                CurrentRawWeightMg = material.CartridgeInfo.CalculatedWeightMg;
                NetWeightMg = material.CartridgeInfo.NetWeightMg;
                InitialWeightMg = material.CartridgeInfo.InitialWeightMg;
                MaterialId = material.CartridgeInfo.Id;
                LeftoverWeightMg = material.CartridgeInfo.LeftoverWeightMg;
                ExtraWeightMg = material.CartridgeInfo.ExtraWeightMg;
                SelfWeightMg = material.CartridgeInfo.SelfWeightMg;
                CureFactor = material.Configuration.CureFactor;
            }
        }

        /// <summary>
        /// Occurs when cartridge changed.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The <see cref="CartridgeChangedEventArgs"/> instance containing the event data.</param>
        private void OnMaterialManagerCartridgeChanged(object sender, CartridgeChangedEventArgs e)
        {
            // Every channel view model receives every cartridge event; only the one whose
            // cartridge index matches applies it. The code assumes e.Material and its
            // CartridgeInfo are never null.
            if (Cartridge == e.Material.CartridgeInfo.CartridgeIndex)
                Update(e.Material);
        }

        /// <summary>
        /// Handles the ActiveCartridgeChanged event of the MaterialManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ChannelBayBoolEventArgs"/> instance containing the event data.</param>
        private void OnMaterialManagerActiveCartridgeChanged(object sender, ChannelBayBoolEventArgs e)
        {
            // Only a matching event changes Active, so each channel must receive both the event
            // that switches it on and the one that switches it off.
            if (Cartridge == e.Cartridge)
                Active = e.BoolValue;
        }
    }
}
