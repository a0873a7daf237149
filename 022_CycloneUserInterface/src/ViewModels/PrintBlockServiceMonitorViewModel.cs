/*
 * Backs a print block monitoring view: the user edits block and preheater setpoints here, and
 * telemetry from the print block is shown as read-only values and text. The constructor takes a
 * command handler adapter and a material manager adapter from InterfaceRepository. Both setpoint
 * commands send the two current setpoints together through the command handler adapter. Each
 * Update call stores a new IPrintBlockData snapshot, raises change notifications for the values
 * read from it and rebuilds the tab-separated display strings. Active cartridges are read from the
 * material manager adapter, not from the snapshot.
 */
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Cyclone.UserInterface.ViewModels
{
    public class PrintBlockServiceMonitorViewModel : ViewModelBase, IPrintBlockServiceMonitorViewModel, IPrintBlockData
    {
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;
        private readonly IMaterialManagerAdapter _materialManagerAdapter;
        /// <summary>
        /// Latest snapshot given to Update. It is null until the first Update, so the list
        /// pass-throughs return null and the float ones return 0 until then.
        /// </summary>
        private IPrintBlockData _printBlockData;

        public PrintBlockServiceMonitorViewModel() : base(nameof(PrintBlockServiceMonitorViewModel))
        {
            // A missing registration throws here, so neither adapter field is null once the object
            // exists.
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>() 
                                     ?? throw new NullReferenceException(nameof(_commandHandlerAdapter));

            _materialManagerAdapter = InterfaceRepository.Get<IMaterialManagerAdapter>()
                                     ?? throw new NullReferenceException(nameof(_materialManagerAdapter));
        }
        
        #region IPrintBlockData
        public float BlockSetpointDegC
        {
            get => _blockSetpointC;
            set
            {
                // An assignment that Equals7DigitPrecision treats as equal to the stored value is
                // dropped, and no change notification is raised for it.
                if (value.Equals7DigitPrecision(_blockSetpointC)) return;
                _blockSetpointC = value;
                NotifyPropertyChanged();
            }
        }

        public float PreheaterSetpointDegC
        {
            get => _preheaterSetpointC;
            set
            {
                if (value.Equals7DigitPrecision(_preheaterSetpointC)) return;
                _preheaterSetpointC = value;
                NotifyPropertyChanged();
            }
        }

        #endregion IPrintBlockData
        private float _blockSetpointC;
        private float _preheaterSetpointC;

        #region Commands

        /// <summary>
        /// Each command is created on first read and then cached. Both run SetSetpoints, so either
        /// one sends both current setpoints.
        /// </summary>
        public ICommand SetPreheaterSetpointCommand => _setPreheaterSetpointCommand 
                                                       ?? (_setPreheaterSetpointCommand = new DelegateCommand(SetSetpoints));
        public ICommand SetBlockSetpointCommand => _setBlockSetpointCommand 
                                                   ?? (_setBlockSetpointCommand = new DelegateCommand(SetSetpoints));

        private ICommand _setBlockSetpointCommand;
        private ICommand _setPreheaterSetpointCommand;

        string _levelSenseCountsText = "";
        string _levelSenseThresholdText = "";
        string _levelSenseIsFullText = "";
        string _activeCartridgeText = "";

        /// <summary>
        /// The display strings have private setters and are written only by Update. Assigning an
        /// unchanged string raises no notification.
        /// </summary>
        public string LevelSenseText
        {
            get => _levelSenseCountsText;
            private set
            {
                if (_levelSenseCountsText == value) return;
                _levelSenseCountsText = value;
                NotifyPropertyChanged();
            }
        }

        public string LevelSenseThresholdText
        {
            get => _levelSenseThresholdText;
            private set
            {
                if (_levelSenseThresholdText == value) return;
                _levelSenseThresholdText = value;
                NotifyPropertyChanged();
            }
        }

        public string LevelSenseIsFullText
        {
            get => _levelSenseIsFullText;
            private set
            {
                if (_levelSenseIsFullText == value) return;
                _levelSenseIsFullText = value;
                NotifyPropertyChanged();
            }
        }
  
        public string ActiveCartridgeText
        {
            get => _activeCartridgeText;
            private set
            {
                if (_activeCartridgeText == value) return;
                _activeCartridgeText = value;
                NotifyPropertyChanged();
            }
        }

        string _blockHeaterTempText = "";
        
        public string BlockHeaterText
        {
            get => _blockHeaterTempText;
            private set
            {
                if (_blockHeaterTempText == value) return;
                _blockHeaterTempText = value;
                NotifyPropertyChanged();
            }
        }

        string _headHeaterTempText = "";

        public string PrintheadTempText
        {
            get => _headHeaterTempText;
            private set
            {
                if (_headHeaterTempText == value) return;
                _headHeaterTempText = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// This has no backing field, so Update raises its notification by name. It uses two
        /// decimals, so 37.456 becomes "37.46".
        /// </summary>
        public string PreheaterTempText => PreheaterTempDegC.ToString("0.00");

        public string LevelSenseMinBlockTempDegCText => LevelSenseMinBlockTempDegC.ToString("0.00");

        #endregion Commands

        #region IPrintBlockData Implementation

        /// <summary>
        /// These pass the stored snapshot's values straight through, so bindings see new data only
        /// once Update raises their notifications.
        /// </summary>
        public IList<int> LevelSenseThermistorCounts => _printBlockData?.LevelSenseThermistorCounts;
        public IList<int> LevelSenseThermistorThreshold => _printBlockData?.LevelSenseThermistorThreshold;
        public IList<bool> LevelSenseThermistorIsFull => _printBlockData?.LevelSenseThermistorIsFull;
        public IList<float> BlockHeaterTempsDegC => _printBlockData?.BlockHeaterTempsDegC;
        public IList<float> PrintheadHeaterTempsDegC => _printBlockData?.PrintheadHeaterTempsDegC;
        public float PreheaterTempDegC => _printBlockData?.PreheaterTempDegC ?? 0f;
        public IList<int> PumpSpeedsSps => _printBlockData?.PumpSpeedsSps;
        /// <summary>
        /// Builds a new list from the adapter on every read. The result reflects the adapter at
        /// read time, not the time of the last Update.
        /// </summary>
        public IList<ActiveCartridgeInChannel> ActiveCartridges => _materialManagerAdapter.ActiveCartridge.ToList();

        public float LevelSenseMinBlockTempDegC => _printBlockData?.LevelSenseMinBlockTempDegC ?? 0f;

        #endregion

        private void SetSetpoints()
        {
            // Sends the block setpoint and the preheater setpoint in one call, whichever of the
            // two the user changed.
            _commandHandlerAdapter.SetHeaterSetpoints(BlockSetpointDegC,PreheaterSetpointDegC);
        }

        /// <summary>
        /// Stores incoming data object and updates listed properties (thermister arrays)
        /// </summary>
        /// <param name="data"></param>
        public void Update(IPrintBlockData data)
        {
            // The snapshot is stored before any notification, so bindings that re-read on
            // notification get the new values.
            _printBlockData = data;

            NotifyPropertyChanged(nameof(LevelSenseThermistorCounts), "Update");
            NotifyPropertyChanged(nameof(LevelSenseThermistorThreshold), "Update");
            NotifyPropertyChanged(nameof(LevelSenseThermistorIsFull), "Update");
            NotifyPropertyChanged(nameof(BlockHeaterTempsDegC), "Update");
            NotifyPropertyChanged(nameof(PrintheadHeaterTempsDegC), "Update");
            NotifyPropertyChanged(nameof(PreheaterTempDegC), "Update");
            NotifyPropertyChanged(nameof(PreheaterTempText), "Update");
            NotifyPropertyChanged(nameof(LevelSenseMinBlockTempDegCText), "Update");

            // string.Join throws ArgumentNullException when given a null list, so the snapshot
            // must supply every list used here. For example, counts [512, 498] give "512,\t498".
            LevelSenseText =        string.Join(",\t", LevelSenseThermistorCounts);
            LevelSenseThresholdText = string.Join(",\t", LevelSenseThermistorThreshold);
            // Booleans are joined in their default text form, such as "True,\tFalse".
            LevelSenseIsFullText =  string.Join(",\t", LevelSenseThermistorIsFull);

            // Each temperature is formatted separately with two decimals, so [60, 61.257] gives
            // "60.00,\t61.26".
            BlockHeaterText =       string.Join(",\t", BlockHeaterTempsDegC.Select(i => i.ToString("0.00")));
            PrintheadTempText =     string.Join(",\t", PrintheadHeaterTempsDegC.Select(i => i.ToString("0.00")));

            // Each cartridge entry is shown through its own ToString text.
            ActiveCartridgeText =   string.Join(",\t", ActiveCartridges);

        }
    }
}
