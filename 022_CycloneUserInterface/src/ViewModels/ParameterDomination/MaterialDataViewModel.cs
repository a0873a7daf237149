/*
 * Holds an editable copy of one material record's values and keeps it apart from the wrapped model
 * object until the caller commits or discards it. The constructor fills the working fields from
 * the model by calling Cancel. Each property setter updates only its own field and raises a change
 * notification. HasChanges compares the working fields against the model, Save copies them into
 * the model, and Cancel copies the model's values back. Within this class the model is written
 * only by Save, so edits made through the properties stay local until then.
 */
using System;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    public class MaterialDataViewModel: ModelBase, IMaterialDataViewModel
    {
        #region Fields
        /// <summary>
        /// The model this view model edits. The same reference is exposed through MaterialData, so
        /// a reader of that property after Save sees the committed values. Cancel and HasChanges
        /// both treat it as the baseline.
        /// </summary>
        private readonly IMaterialData _materialData;
        #endregion

        #region Constructors

        public MaterialDataViewModel(IMaterialData materialData)
        {
            // A null model is rejected here because Cancel, called just below, and every later
            // Save, Cancel and HasChanges dereference _materialData without checks.
            if (materialData == null)
                throw new ArgumentNullException("materialData");

            _materialData = materialData;

            // Loads the working fields from the model. The backing fields still hold their
            // defaults (null, 0, 0f, false), so each setter's equality check lets through only
            // values that differ from those defaults. For example, a material named "Resin" with
            // MaterialId 0 stores and notifies for the name but skips MaterialId.
            Cancel();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the wrapped model itself, not a copy. Writes made through it bypass this view
        /// model and are not reflected in the working fields until Cancel is called, though
        /// HasChanges will see the difference.
        /// </summary>
        public IMaterialData MaterialData { get { return _materialData; } }
        /// <summary>
        /// Every setter in this class has the same shape: it returns early when the new value
        /// equals the stored one, and otherwise stores it and calls NotifyPropertyChanged with an
        /// empty name instead of its own. An empty property name conventionally signals that all
        /// properties may have changed, which lets listeners re-read members such as HasChanges
        /// that have no setter of their own.
        /// </summary>
        public string UserFriendlyName
        {
            get { return _userFriendlyName; }
            set
            {
                // String comparison here is by value, so assigning an equal string from another
                // instance does nothing. Null and null count as equal, while null and "" do not.
                if (_userFriendlyName == value)
                    return;
                _userFriendlyName = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public string LicenseName
        {
            get { return _licenseName; }
            set
            {
                if (_licenseName == value)
                    return;
                _licenseName = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public int MaterialId
        {
            get { return _materialId; }
            set
            {
                if (_materialId == value)
                    return;
                _materialId = value;
                NotifyPropertyChanged(string.Empty);
                    
            }
        }

        public int SupportGridPriority
        {
            get { return _supportGridPriority; }
            set
            {
                if (_supportGridPriority == value)
                    return;
                _supportGridPriority = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public int GelMatrixMRWMixRank
        {
            get { return _gelMatrixMRWMixRank; }
            set
            {
                if (_gelMatrixMRWMixRank == value)
                    return;
                _gelMatrixMRWMixRank = value;
                NotifyPropertyChanged(string.Empty);
                
            }
        }

        /// <summary>
        /// Unsigned, unlike the other integer properties, so it cannot hold negative values, and an
        /// int source must be cast before assignment.
        /// </summary>
        public uint UsageGroup
        {
            get { return _usageGroup; }
            set
            {
                if (_usageGroup == value)
                    return;
                _usageGroup = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// New materials created by MaterialTableViewModel.Add start with -1 here, while the other
        /// integer fields start at 0.
        /// </summary>
        public int PartialMrwWeightGrIfHowNeeded
        {
            get { return _partialMrwWeightGrIfHowNeeded; }
            set
            {
                if (_partialMrwWeightGrIfHowNeeded == value)
                    return;
                _partialMrwWeightGrIfHowNeeded = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public int Family
        {
            get { return _family; }
            set
            {
                if (_family == value)
                    return;
                _family = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float CureFactor
        {
            get { return _cureFactor; }
            set
            {
                // Float properties decide whether a value is unchanged with Equals7DigitPrecision
                // instead of ==. When the helper reports equality, the field keeps its old value
                // and no notification is raised, so a value the helper counts as equal is not
                // stored even if it differs bitwise.
                if (_cureFactor.Equals7DigitPrecision(value))
                    return;
                _cureFactor = value;
                NotifyPropertyChanged(string.Empty);
            }
        }


        public bool IsSupport
        {
            get { return _isSupport; }
            set
            {
                if (_isSupport == value)
                    return;
                _isSupport = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public bool IsWssCarpet
        {
            get { return _isWssCarpet; }
            set
            {
                if (_isWssCarpet == value)
                    return;
                _isWssCarpet = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float Density
        {
            get { return _density; }
            set
            {
                if (_density.Equals7DigitPrecision(value))
                    return;
                _density = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float WetHowDensity
        {
            get { return _wetHowDensity; }
            set
            {
                if (_wetHowDensity.Equals7DigitPrecision(value))
                    return;
                _wetHowDensity = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float VppOffset
        {
            get { return _vppOffset; }
            set
            {
                if (_vppOffset.Equals7DigitPrecision(value))
                    return;
                _vppOffset = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float SchemaVersion
        {
            get { return _schemaVersion; }
            set
            {
                if (_schemaVersion.Equals7DigitPrecision(value))
                    return;
                _schemaVersion = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float CartridgeLevelSenseMaterialSlope
        {
            get { return _cartridgeLevelSenseMaterialSlope; }
            set
            {
                if (_cartridgeLevelSenseMaterialSlope.Equals7DigitPrecision(value))
                    return;
                _cartridgeLevelSenseMaterialSlope = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float CartridgeLevelSenseMaterialOffset
        {
            get { return _cartridgeLevelSenseMaterialOffset; }
            set
            {
                if (_cartridgeLevelSenseMaterialOffset == value)
                    return;
                _cartridgeLevelSenseMaterialOffset = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float CartridgeEmptyThreshold
        {
            get { return _cartridgeEmptyThreshold; }
            set
            {
                if (_cartridgeEmptyThreshold.Equals7DigitPrecision(value))
                    return;
                _cartridgeEmptyThreshold = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float TargetDropWeightForWetHow
        {
            get { return _targetDropWeightForWetHow; }
            set
            {
                if (_targetDropWeightForWetHow.Equals7DigitPrecision(value))
                    return;
                _targetDropWeightForWetHow = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public bool IsFlexMaterial
        {
            get { return _isFlexMaterial; }
            set
            {
                if (_isFlexMaterial == value)
                    return;
                _isFlexMaterial = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public bool IsToughMaterial
        {
            get { return _isToughMaterial; }
            set
            {
                if (_isToughMaterial == value)
                    return;
                _isToughMaterial = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public bool IsBioCompatible
        {
            get { return _isBioCompatible; }
            set
            {
                if (_isBioCompatible == value)
                    return;
                _isBioCompatible = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public float FilterCounterFactor
        {
            get { return _filterCounterFactor; }
            set
            {
                if (_filterCounterFactor.Equals7DigitPrecision(value))
                    return;
                _filterCounterFactor = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// True when a working value differs from the model. Integers, booleans and strings are
        /// compared with !=, floats with Equals7DigitPrecision, and the || chain stops at the first
        /// difference. Example: right after the constructor, nothing differs. Setting MaterialId
        /// from 5 to 6 makes that term true, and HasChanges stays true until Save writes 6 into the
        /// model or Cancel restores 5.
        /// </summary>
        public bool HasChanges {
            get {
                return (UserFriendlyName != _materialData.UserFriendlyName) ||
                       (LicenseName != _materialData.LicenseName) ||
                       (MaterialId != _materialData.MaterialId) ||
                       (SupportGridPriority != _materialData.SupportGridPriority) ||
                       (Family != _materialData.Family) ||
                       (IsSupport != _materialData.IsSupport) ||
                       (IsWssCarpet != _materialData.IsWssCarpet) ||
                       (GelMatrixMRWMixRank != _materialData.GelMatrixMRWMixRank) ||
                       (UsageGroup != _materialData.UsageGroup) ||
                       (!Density.Equals7DigitPrecision(_materialData.Density)) ||
                       (!WetHowDensity.Equals7DigitPrecision(_materialData.WetHowDensity)) ||
                       (!VppOffset.Equals7DigitPrecision(_materialData.VppOffset)) ||
                       (!CureFactor.Equals7DigitPrecision(_materialData.CureFactor)) ||
                       (!SchemaVersion.Equals7DigitPrecision(_materialData.SchemaVersion)) ||
                       (!CartridgeLevelSenseMaterialSlope.Equals7DigitPrecision(_materialData.CartridgeLevelSenseMaterialSlope)) ||
                       (!CartridgeLevelSenseMaterialOffset.Equals7DigitPrecision(_materialData.CartridgeLevelSenseMaterialOffset)) ||
                       (!CartridgeEmptyThreshold.Equals7DigitPrecision(_materialData.CartridgeEmptyThreshold)) ||
                       (IsFlexMaterial != _materialData.IsFlexMaterial) ||
                       (IsToughMaterial != _materialData.IsToughMaterial) ||
                       (IsBioCompatible != _materialData.IsBioCompatible) ||
                       (!FilterCounterFactor.Equals7DigitPrecision(_materialData.FilterCounterFactor)) ||
                       (PartialMrwWeightGrIfHowNeeded != _materialData.PartialMrwWeightGrIfHowNeeded);
            }
        }
        /// <summary>
        /// Commits by copying the working values into the model object. No notification is raised
        /// and nothing is persisted here; the caller decides what to do with MaterialData
        /// afterward. Once these assignments land, HasChanges compares each field against the value
        /// just written, so it reports no changes unless the model's setters alter what they
        /// receive.
        /// </summary>
        public void Save()
        {
            _materialData.UserFriendlyName = UserFriendlyName;
            _materialData.LicenseName = LicenseName;
            _materialData.MaterialId = MaterialId;
            _materialData.SupportGridPriority = SupportGridPriority;
            _materialData.GelMatrixMRWMixRank = GelMatrixMRWMixRank;
            _materialData.UsageGroup = UsageGroup;
            _materialData.Family = Family;
            _materialData.CureFactor = CureFactor;
            _materialData.IsSupport = IsSupport;
            _materialData.IsWssCarpet = IsWssCarpet;
            _materialData.Density = Density;
            _materialData.WetHowDensity = WetHowDensity;
            _materialData.VppOffset = VppOffset;
            _materialData.SchemaVersion = SchemaVersion;
            _materialData.CartridgeLevelSenseMaterialSlope = CartridgeLevelSenseMaterialSlope;
            _materialData.CartridgeLevelSenseMaterialOffset = CartridgeLevelSenseMaterialOffset;
            _materialData.CartridgeEmptyThreshold = CartridgeEmptyThreshold;
            _materialData.IsFlexMaterial = IsFlexMaterial;
            _materialData.IsToughMaterial = IsToughMaterial;
            _materialData.IsBioCompatible = IsBioCompatible;
            _materialData.FilterCounterFactor = FilterCounterFactor;
            _materialData.PartialMrwWeightGrIfHowNeeded = PartialMrwWeightGrIfHowNeeded;
        }

        /// <summary>
        /// Discards edits by copying the model's values back through the public setters rather than
        /// the fields, so only properties whose values actually differ store and notify. The
        /// constructor relies on this same method for its initial load.
        /// </summary>
        public void Cancel()
        {
            UserFriendlyName = _materialData.UserFriendlyName;
            LicenseName = _materialData.LicenseName;
            MaterialId = _materialData.MaterialId;
            SupportGridPriority = _materialData.SupportGridPriority;
            GelMatrixMRWMixRank = _materialData.GelMatrixMRWMixRank;
            UsageGroup = _materialData.UsageGroup;
            Family = _materialData.Family;
            CureFactor = _materialData.CureFactor;
            IsSupport = _materialData.IsSupport;
            IsWssCarpet = _materialData.IsWssCarpet;
            Density = _materialData.Density;
            WetHowDensity = _materialData.WetHowDensity;
            VppOffset = _materialData.VppOffset;
            SchemaVersion = _materialData.SchemaVersion;
            CartridgeLevelSenseMaterialSlope = _materialData.CartridgeLevelSenseMaterialSlope;
            CartridgeLevelSenseMaterialOffset = _materialData.CartridgeLevelSenseMaterialOffset;
            CartridgeEmptyThreshold = _materialData.CartridgeEmptyThreshold;
            IsFlexMaterial = _materialData.IsFlexMaterial;
            IsToughMaterial = _materialData.IsToughMaterial;
            IsBioCompatible = _materialData.IsBioCompatible;
            FilterCounterFactor = _materialData.FilterCounterFactor;
            PartialMrwWeightGrIfHowNeeded = _materialData.PartialMrwWeightGrIfHowNeeded;
            
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Working copies behind the public properties. They hold their type defaults until the
        /// constructor's call to Cancel loads them from the model.
        /// </summary>
        private string _userFriendlyName;
        private string _licenseName;
        private int _materialId;
        private int _supportGridPriority;
        private int _family;
        private float _cureFactor;
        private bool _isSupport;
        private bool _isWssCarpet;
        private float _density;
        private float _wetHowDensity;
        private float _schemaVersion;
        private float _cartridgeLevelSenseMaterialSlope;
        private float _cartridgeLevelSenseMaterialOffset;
        private float _cartridgeEmptyThreshold;
        private float _targetDropWeightForWetHow;
        private bool _isFlexMaterial;
        private bool _isToughMaterial;
        private bool _isBioCompatible;
        private float _filterCounterFactor;
        private float _vppOffset;
        private int _gelMatrixMRWMixRank;
        private uint _usageGroup;
        private int _partialMrwWeightGrIfHowNeeded;
        #endregion
    }
}
