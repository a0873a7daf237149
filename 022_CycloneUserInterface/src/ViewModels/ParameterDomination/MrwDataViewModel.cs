/*
 * Wraps one stored material replacement record and keeps editable copies of its five values beside
 * the stored object. The constructor resolves display names for the two material ids and then
 * copies the stored values into the editable fields, so a fresh instance reports no changes. Save
 * writes the editable values back into the same stored object that MrwData exposes, and Cancel
 * copies the stored values over the edits. HasChanges and IsCanShareHeadChanged compare the two
 * sides.
 */
namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.Services.Interfaces;
    using global::Cyclone.UserInterface.Interfaces.ParameterDomination;
    using Jaldetia.Common.Utilities.MVVM;

    public class MrwDataViewModel : ModelBase, IMrwDataViewModel, IMrwData
    {
        /// <summary>
        /// The stored record is only read from or written into and never replaced, so after Save
        /// the table sees the edits through MrwData.
        /// </summary>
        private readonly IMrwData _mrwData;
        private readonly IList<IMaterialData> _materialDataList;

        /// <summary>
        /// Editable copies of the stored values; each setter raises change notification only when
        /// the value actually changes.
        /// </summary>
        private int _materialToId;
        private int _materialFromId;
        private int _travelCount;
        private bool _canShareHead;
        private bool _isHowNeeded;


        /// <summary>
        /// materialDataList must not be null, because UpdateMaterialNames runs LINQ over it. Cancel
        /// is called last so the editable fields start equal to the stored record.
        /// </summary>
        public MrwDataViewModel(IMrwData mrwData, IList<IMaterialData> materialDataList)
        {
            if (mrwData == null)
            {
                throw new ArgumentNullException("mrwData");
            }

            _mrwData = mrwData;
            _materialDataList = materialDataList;
            UpdateMaterialNames();
            Cancel();
        }

        private void UpdateMaterialNames()
        {
            // Names come from the stored ids, not the editable ones, and are computed only here.
            // For example, a stored MaterialToId of 5 and a list entry with MaterialId 5 give that
            // entry's UserFriendlyName; with no matching entry the name is null, and with several
            // the first one wins.
            MaterialToName = _materialDataList.Where(i => i.MaterialId == _mrwData.MaterialToId)
                                              .Select(i => i.UserFriendlyName)
                                              .FirstOrDefault();

            MaterialFromName = _materialDataList.Where(i => i.MaterialId == _mrwData.MaterialFromId)
                                                .Select(i => i.UserFriendlyName)
                                                .FirstOrDefault();
        }

        public IMrwData MrwData
        {
            get { return _mrwData; } 
        }

        public string MaterialToName { get; set; }

        public string MaterialFromName { get; set; }

        public int MaterialToId
        {
            get
            {
                return _materialToId;
            }

            set
            {
                if (_materialToId != value)
                {
                    _materialToId = value;
                    NotifyPropertyChanged(string.Empty, "MaterialToId");
                }
            }
        }

        public int MaterialFromId
        {
            get
            {
                return _materialFromId;
            }

            set
            {
                if (_materialFromId != value)
                {
                    _materialFromId = value;
                    NotifyPropertyChanged(string.Empty, "MaterialFromId");
                }
            }
        }

        public int TravelCount
        {
            get
            {
                return _travelCount;
            }

            set
            {
                if (_travelCount != value)
                {
                    _travelCount = value;
                    NotifyPropertyChanged(string.Empty, "TravelCount");
                }
            }
        }

        public bool CanShareHead
        {
            get
            {
                return _canShareHead;
            }

            set
            {
                if (_canShareHead != value)
                {
                    _canShareHead = value;
                    NotifyPropertyChanged(string.Empty, "CanShareHead");
                }
            }
        }

        public bool IsHowNeeded
        {
            get
            {
                return _isHowNeeded;
            }

            set
            {
                if (_isHowNeeded != value)
                {
                    _isHowNeeded = value;
                    NotifyPropertyChanged(string.Empty, "IsHowNeeded");
                }
            }
        }

        public bool HasChanges
        {
            get
            {
                // True when any of the five editable values differs from the stored record; right
                // after Save or Cancel it is false.
                return MaterialToId != _mrwData.MaterialToId || MaterialFromId != _mrwData.MaterialFromId || TravelCount != _mrwData.TravelCount
                    || CanShareHead != _mrwData.CanShareHead || IsHowNeeded != _mrwData.IsHowNeeded ;
            }
        }

        public void Save()
        {
            // Writes into the shared stored object only; nothing is sent to the store here, since
            // the table sends the whole list itself.
            _mrwData.MaterialToId = MaterialToId;
            _mrwData.MaterialFromId = MaterialFromId;
            _mrwData.TravelCount = TravelCount;
            _mrwData.CanShareHead = CanShareHead;
            _mrwData.IsHowNeeded = IsHowNeeded;
        }

        public void Cancel()
        {
            // Each assignment goes through the property setter, so a reverted value raises its
            // change notification.
            MaterialToId = _mrwData.MaterialToId;
            MaterialFromId = _mrwData.MaterialFromId;
            TravelCount = _mrwData.TravelCount;
            CanShareHead = _mrwData.CanShareHead;
            IsHowNeeded = _mrwData.IsHowNeeded;
        }       

        /// <summary>
        /// Checks if the CanShareHead was actually changed
        /// We use this method to update the CanShareHead of the neighbour mrw
        /// </summary>
        public bool IsCanShareHeadChanged()
        {
            return CanShareHead != _mrwData.CanShareHead;
        }
    }
}
