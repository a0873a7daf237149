/*
 * Describes one printer model as a fixed machine configuration: tables of parameter IDs, counter
 * IDs, alert codes and calibration values per channel, cartridge, head and pump, handed out
 * through overrides of the base configuration. The constructor builds the non-constant state in a
 * fixed order. It first loads or creates the allowed-cartridges-per-channel list from a JSON file
 * in the data folder. It then fills the relation and title tables for four working modes, and
 * builds the per-cartridge alert arrays last. Mode-dependent channel usage, channel titles and
 * per-channel cartridge lists come from switch statements keyed on WorkingMode.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Common.Services.Errors;
using Jaldetia.Common.Utilities.Logging;
using System.IO;

namespace Common.Services
{
    /// <summary>
    /// The arrays below size the machine as six cartridges, six channels, three heads and ten
    /// material pumps. The only member a derived class can reach directly is the protected
    /// wash-parameter map.
    /// </summary>
    public class MachineConfigurationSolvato4KG: MachineConfigurationBase
    {
        #region private fields
        /// <summary>
        /// Joined to the base class's data folder path to locate the JSON file that stores the
        /// allowed-cartridges-per-channel list. When that file is missing, the default list is
        /// written to it.
        /// </summary>
        private const string _allCartridgesPerChannelConfigFile = $"AllCartridgesPerChannelConfig_Solvato4KG.json";
        /// <summary>
        /// MachineModel returns this string, and it also becomes the folder part of
        /// GetRunPrintJobFilePath, so changing it moves both.
        /// </summary>
        private const string SOLVATO4KG_MACHINE_MODEL = "J450";
        /// <summary>
        /// Read only inside SetAllCartridgesPerChannelList: when it is true and the file is absent,
        /// the default list is written to disk. The constructor sets it before that call because a
        /// bool starts out false, which would skip the write.
        /// </summary>
        private bool _isAllCartridgesPerChannelConfigFileCreationNeeded;

        /// <summary>
        /// These four tables start empty and are exposed only through the ByMode properties below.
        /// The constructor's Set...ByMode calls for the four working modes run before the instance
        /// reaches any caller.
        /// </summary>
        private readonly Dictionary<WorkingMode, List< List<CartridgeIndex>>> _channelToCartridgeListByMode = new Dictionary<WorkingMode,List<List<CartridgeIndex>>>();
        private readonly Dictionary<WorkingMode, List<List<int>>> _cartridgeToChannelsListByMode = new Dictionary<WorkingMode, List<List<int>>>();
        private readonly Dictionary<WorkingMode, List<string>> _channelTitleListByMode = new Dictionary<WorkingMode, List<string>>();
        private readonly Dictionary<WorkingMode, List<string>> _cartridgeTitleListByMode = new Dictionary<WorkingMode, List<string>>();
        /// <summary>
        /// Null until the constructor runs SetAllCartridgesPerChannelList. After that it holds what
        /// the JSON file deserializes to, or the default list when the path is empty, the file is
        /// missing or reading fails.
        /// </summary>
        private List<List<CartridgeIndex>> _allCartridgesPerChannelList;

        /// <summary>
        /// Six cartridges, indexes 0 to 5. SetCartridgeAlerts sizes every alert array from this
        /// length, so adding a cartridge here changes those arrays too.
        /// </summary>
        private readonly CartridgeIndex[] _cartridgeList = { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1, CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3, CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 };

        /// <summary>
        /// Eight entries in pairs: entries 0-1 give PrintheadDataCorrupted[0], entries 2-3 give
        /// [1], entries 4-5 give [2], and entries 6-7 carry None. The non-None positions 0 to 5 are
        /// the same bits that PhExpectedConnectionMask (63 = binary 111111) sets, two per head for
        /// the three heads in HeadsInUse.
        /// </summary>
        private readonly uint[] _phConnectionMaskAlertsCodesList = { 
        CycloneErrorsAlerts.PrintheadDataCorrupted[0].Code, CycloneErrorsAlerts.PrintheadDataCorrupted[0].Code, 
        CycloneErrorsAlerts.PrintheadDataCorrupted[1].Code, CycloneErrorsAlerts.PrintheadDataCorrupted[1].Code,
        CycloneErrorsAlerts.PrintheadDataCorrupted[2].Code, CycloneErrorsAlerts.PrintheadDataCorrupted[2].Code,
        CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code
        };//none for non-existing heads

        /// <summary>
        /// All eight entries are None, matching DtbExpectedConnectionMask of 0, so no DTB position
        /// maps to an alert code on this model.
        /// </summary>
        private readonly uint[] _dtbConnectionMaskAlertsCodesList = { //8
            CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code
        };

        /// <summary>
        /// Sixteen entries. Positions 1, 2, 3, 4, 6 and 9 carry the cartridge load-cell codes for
        /// cartridges 0 to 5 in that order, and position 12 carries the waste load-cell code. These
        /// seven positions are exactly the bits set in TmbExpectedConnectionMask: 4702 = 4096 + 512
        /// + 64 + 16 + 8 + 4 + 2, which is bits 12, 9, 6, 4, 3, 2 and 1. Editing one without the
        /// other puts the two out of step.
        /// </summary>
        private readonly uint[] _tmbConnectionMaskAlertsCodesList = { //16
            CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[0].Code, CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[1].Code, CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[2].Code, 
            CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[3].Code, CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[4].Code, CycloneErrorsAlerts.None.Code, 
            CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[5].Code, CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code, 
            CycloneErrorsAlerts.WasteLoadCellDisconnectedError.Code, CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code, CycloneErrorsAlerts.None.Code
        };

        /// <summary>
        /// The twenty keys match the channel-to-cartridge pairs of
        /// SetDefaultAllCartridgesPerChannelList when the int is read as the channel index.
        /// Channels 0, 1 and 2 each pair with cartridges 0-3, channel 3 with 2-5, and channels 4
        /// and 5 with 4-5, giving 4+4+4+4+2+2 = 20. The parameter IDs are numbered 0 to 19 in that
        /// order. Pairs outside this set have no entry.
        /// </summary>
        protected readonly IDictionary<ValueTuple<int, CartridgeIndex>, ParameterIDs> _materialWeightToWashParamIdsMap = new Dictionary<ValueTuple<int, CartridgeIndex>, ParameterIDs>
        {
            {new ValueTuple<int, CartridgeIndex>(0, CartridgeIndex.CartridgeIndex0), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw0 },
            {new ValueTuple<int, CartridgeIndex>(0, CartridgeIndex.CartridgeIndex1), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw1 },
            {new ValueTuple<int, CartridgeIndex>(0, CartridgeIndex.CartridgeIndex2), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw2 },
            {new ValueTuple<int, CartridgeIndex>(0, CartridgeIndex.CartridgeIndex3), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw3 },
            {new ValueTuple<int, CartridgeIndex>(1, CartridgeIndex.CartridgeIndex0), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw4 },
            {new ValueTuple<int, CartridgeIndex>(1, CartridgeIndex.CartridgeIndex1), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw5 },
            {new ValueTuple<int, CartridgeIndex>(1, CartridgeIndex.CartridgeIndex2), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw6 },
            {new ValueTuple<int, CartridgeIndex>(1, CartridgeIndex.CartridgeIndex3), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw7 },
            {new ValueTuple<int, CartridgeIndex>(2, CartridgeIndex.CartridgeIndex0), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw8 },
            {new ValueTuple<int, CartridgeIndex>(2, CartridgeIndex.CartridgeIndex1), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw9 },
            {new ValueTuple<int, CartridgeIndex>(2, CartridgeIndex.CartridgeIndex2), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw10 },
            {new ValueTuple<int, CartridgeIndex>(2, CartridgeIndex.CartridgeIndex3), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw11 },
            {new ValueTuple<int, CartridgeIndex>(3, CartridgeIndex.CartridgeIndex2), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw12 },
            {new ValueTuple<int, CartridgeIndex>(3, CartridgeIndex.CartridgeIndex3), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw13 },
            {new ValueTuple<int, CartridgeIndex>(3, CartridgeIndex.CartridgeIndex4), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw14 },
            {new ValueTuple<int, CartridgeIndex>(3, CartridgeIndex.CartridgeIndex5), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw15 },
            {new ValueTuple<int, CartridgeIndex>(4, CartridgeIndex.CartridgeIndex4), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw16 },
            {new ValueTuple<int, CartridgeIndex>(4, CartridgeIndex.CartridgeIndex5), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw17 },
            {new ValueTuple<int, CartridgeIndex>(5, CartridgeIndex.CartridgeIndex4), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw18 },
            {new ValueTuple<int, CartridgeIndex>(5, CartridgeIndex.CartridgeIndex5), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw19 },
        };

        private static readonly int[] _materialToHeadMap = { 2, 3, 4, 5, 6, 1 };
        /// <summary>
        /// Identity mapping: cartridge i maps to tag i for all six cartridges.
        /// </summary>
        private static readonly int[] _cartridgeToTagMapping = { 0, 1, 2, 3, 4, 5 };
        /// <summary>
        /// All six channels and all three heads are marked in use. The lengths six and three match
        /// the per-channel and per-head counter arrays below.
        /// </summary>
        private static readonly bool[] _channelsInUse = { true, true, true, true, true, true };
        private static readonly bool[] _headsInUse = { true, true, true };
        /// <summary>
        /// Six values each, the same count as ChannelsInUse. They are returned unchanged through
        /// their properties.
        /// </summary>
        private static readonly float[] _channelResevoirVolumeRatioParam = { 1.0f, 1.28f, 1.83f, 1.68f, 1.076f, 1.16f };
        private static readonly float[] _materialRefillAlarmThresholdParam = { 5.2163997f, 6.3180003f, 8.611f, 8.0142f, 5.3430996f, 6.1479f };

        /// <summary>
        /// The ParameterIDs and CounterIDs arrays from here on list one ID per channel, cartridge,
        /// head or pump, in index order, so position i carries the ID whose suffix is i.
        /// </summary>
        private static readonly ParameterIDs[] _expectedMaterials = { ParameterIDs.ExpectedMaterialCh0, ParameterIDs.ExpectedMaterialCh1, ParameterIDs.ExpectedMaterialCh2,
                                                                      ParameterIDs.ExpectedMaterialCh3, ParameterIDs.ExpectedMaterialCh4, ParameterIDs.ExpectedMaterialCh5 };

        private static readonly ParameterIDs[] _cartridgeLoadCellSlopeParameterIds ={ParameterIDs.CartridgeLoadCellSlope0,ParameterIDs.CartridgeLoadCellSlope1,ParameterIDs.CartridgeLoadCellSlope2,
                                                                                      ParameterIDs.CartridgeLoadCellSlope3,ParameterIDs.CartridgeLoadCellSlope4,ParameterIDs.CartridgeLoadCellSlope5};

        private static readonly ParameterIDs[] _cartridgeLoadCellOffsetParameterIds ={ParameterIDs.CartridgeLoadCellOffset0,ParameterIDs.CartridgeLoadCellOffset1,ParameterIDs.CartridgeLoadCellOffset2,
                                                                                      ParameterIDs.CartridgeLoadCellOffset3,ParameterIDs.CartridgeLoadCellOffset4,ParameterIDs.CartridgeLoadCellOffset5};

        /// <summary>
        /// Ten names in the same order as the ten _materialPumpWorkTimeCounters entries (0A, 0B,
        /// 1A, 1B, 2A, 2B, 3B, 3C, 4C, 5C). The count matches NumOfMaterialPumps and
        /// HowMaskUpperBorder, which are both 10.
        /// </summary>
        private static readonly List<string> _pumpsNames = new List<string>(new[]
        {
            "0A Material Pump",
            "0B Material Pump",
            "1A Material Pump",
            "1B Material Pump",
            "2A Material Pump",
            "2B Material Pump",
            "3B Material Pump",
            "3C Material Pump",
            "4C Material Pump",
            "5C Material Pump",
        });

        private static readonly CounterIDs[] _materialFilterWeightCounters = {CounterIDs.MaterialFilterWeightCartridge0,CounterIDs.MaterialFilterWeightCartridge1,CounterIDs.MaterialFilterWeightCartridge2,
                                                                                         CounterIDs.MaterialFilterWeightCartridge3,CounterIDs.MaterialFilterWeightCartridge4,CounterIDs.MaterialFilterWeightCartridge5 };
        private static readonly CounterIDs[] _materialFilterOnTimeCounters = {CounterIDs.MaterialFilterOnTimeCartridge0,CounterIDs.MaterialFilterOnTimeCartridge1,CounterIDs.MaterialFilterOnTimeCartridge2,
                                                                                         CounterIDs.MaterialFilterOnTimeCartridge3,CounterIDs.MaterialFilterOnTimeCartridge4,CounterIDs.MaterialFilterOnTimeCartridge5 };
        private static readonly CounterIDs[] _weightPrintedChannelsCounters = {CounterIDs.WeightPrintedChannel0,CounterIDs.WeightPrintedChannel1,CounterIDs.WeightPrintedChannel2,
                                                                                         CounterIDs.WeightPrintedChannel3,CounterIDs.WeightPrintedChannel4,CounterIDs.WeightPrintedChannel5 };
        private static readonly CounterIDs[] _materialPhWeightChannelsCounters = {CounterIDs.MaterialPhWeightChannel0,CounterIDs.MaterialPhWeightChannel1,CounterIDs.MaterialPhWeightChannel2,
                                                                                  CounterIDs.MaterialPhWeightChannel3,CounterIDs.MaterialPhWeightChannel4,CounterIDs.MaterialPhWeightChannel5 };
        /// <summary>
        /// The pump counters follow the pump-name order and number ten. The other counter arrays
        /// have six entries per cartridge or channel, or three per head.
        /// </summary>
        private static readonly CounterIDs[] _materialPumpWorkTimeCounters = {CounterIDs.MaterialPumpWorkTimeCartridge_0A,CounterIDs.MaterialPumpWorkTimeCartridge_0B,CounterIDs.MaterialPumpWorkTimeCartridge_1A,
                                                                               CounterIDs.MaterialPumpWorkTimeCartridge_1B,CounterIDs.MaterialPumpWorkTimeCartridge_2A,CounterIDs.MaterialPumpWorkTimeCartridge_2B,
                                                                               CounterIDs.MaterialPumpWorkTimeCartridge_3B,CounterIDs.MaterialPumpWorkTimeCartridge_3C,CounterIDs.MaterialPumpWorkTimeCartridge_4C,
                                                                                CounterIDs.MaterialPumpWorkTimeCartridge_5C};
        private static readonly CounterIDs[] _printingHeadOnTimeCounters = {CounterIDs.PrintingHeadOnTime0,CounterIDs.PrintingHeadOnTime1,CounterIDs.PrintingHeadOnTime2};
        private static readonly CounterIDs[] _printingHeadPrintTimeCounters = {CounterIDs.PrintingHeadPrintTime0, CounterIDs.PrintingHeadPrintTime1, CounterIDs.PrintingHeadPrintTime2 };

        #endregion //private fields

        #region public properties
        /// <summary>
        /// These getters return the static arrays themselves, not copies, so anything a caller
        /// writes into them is seen by every instance of this class.
        /// </summary>
        public override CounterIDs[] MaterialFilterWeightCounters { get { return _materialFilterWeightCounters; } }
        public override CounterIDs[] MaterialFiltersOnTimeCounters { get { return _materialFilterOnTimeCounters; } }
        public override CounterIDs[] WeightPrintedChannelsCounters { get { return _weightPrintedChannelsCounters; } }
        public override CounterIDs[] MaterialPhWeightChannelsCounters { get { return _materialPhWeightChannelsCounters; } }
        public override CounterIDs[] MaterialPumpWorkTimeCounters { get { return _materialPumpWorkTimeCounters; } }
        public override CounterIDs[] PrintingHeadOnTimeCounters { get { return _printingHeadOnTimeCounters; } }
        public override CounterIDs[] PrintingHeadPrintTimeCounters {get { return _printingHeadPrintTimeCounters; } }

        /// <summary>
        /// Returns the same dictionary instance as the field, so changes made through it stay on
        /// this object.
        /// </summary>
        protected override IDictionary<ValueTuple<int, CartridgeIndex>, ParameterIDs> MaterialWeightToWashParamIdsMap { get { return _materialWeightToWashParamIdsMap; } }

        public override int[] MaterialToHeadMap { get { return _materialToHeadMap; } }
        public override bool[] ChannelsInUse { get { return _channelsInUse; } }
        public override bool[] HeadsInUse { get { return _headsInUse; } }
        public override float[] ChannelResevoirVolumeRatioParam { get { return _channelResevoirVolumeRatioParam; } }
        public override float[] MaterialRefillAlarmThresholdParam { get { return _materialRefillAlarmThresholdParam; } }
        public override ParameterIDs[] ExpectedMaterials { get { return _expectedMaterials; } }
        public override ParameterIDs[] CartridgeLoadCellSlopeParameterIds { get { return _cartridgeLoadCellSlopeParameterIds; } }
        public override ParameterIDs[] CartridgeLoadCellOffsetParameterIds { get { return _cartridgeLoadCellOffsetParameterIds; } }
        public override bool MaterialDoorPresent { get { return false; } }
        public override int DefaultUpgradeCurrentMode { get { return 12; } }
        /// <summary>
        /// True because every mode built in BuildCartridgeListByMode lists the same cartridges
        /// under more than one channel. For example, cartridges 4 and 5 appear in the lists of
        /// channels 4 and 5.
        /// </summary>
        public override bool CanCartridgeFeedMultiChannels { get { return true; } }
        public override string MachineModel { get { return SOLVATO4KG_MACHINE_MODEL; } }
        public override MachineType MachineType { get { return MachineType.Solvato4KG; } }
        public override bool IsReuseCartridgesBetweenMrwIterations { get { return false; } }
        public override int HowMaskUpperBorder { get { return 10; } }
        public override int NumOfMaterialPumps { get { return 10; } }
        public override int NumOfLoadCellCycles { get { return 1; } }
        public override WasteLocation WasteLocation { get { return WasteLocation.SeparateUnit; } }
        public override string FirmwareUpgradeFolderPathPrefix { get { return "Solvato4KG."; } }
        public override string SecondaryBoardJsonConstant { get { return "tmb"; } }
        public override int PhExpectedConnectionMask { get { return 63; } } //0=>5 heads
        public override int DtbExpectedConnectionMask { get { return 0; } }
        public override int TmbExpectedConnectionMask { get { return 4702; } }
        public override uint[] PhConnectionMaskAlertsCodes { get { return _phConnectionMaskAlertsCodesList; } }
        public override uint[] DtbConnectionMaskAlertsCodes { get { return _dtbConnectionMaskAlertsCodesList; } }
        public override uint[] TmbConnectionMaskAlertsCodes { get { return _tmbConnectionMaskAlertsCodesList; } }

        public override CartridgeIndex[] CartridgeList { get { return _cartridgeList; } }
        public override ParameterIDs GenericFeatureID { get { return ParameterIDs.J45GenericFeature; } }
        public override int[] CartridgeToTagMapping { get { return _cartridgeToTagMapping; } }

        public override int MaxWasteLevelForBootAfterShutDown { get { return 75; } }

        protected override string GeoCalibrationMotionFile { get { return "MotionPlanSolvato4KG.json"; } }
        public override List<string> MaterialPumpNames { get { return _pumpsNames; } }
        /// <summary>
        /// These return the field dictionaries themselves, so the constructor's Set...ByMode calls
        /// and every caller share a single table per mode on this instance.
        /// </summary>
        public override Dictionary<WorkingMode, List<List<CartridgeIndex>>> ChannelToCartridgeListByMode { get { return _channelToCartridgeListByMode; } }
        public override Dictionary<WorkingMode, List<List<int>>> CartridgeToChannelsListByMode { get { return _cartridgeToChannelsListByMode; } }
        public override Dictionary<WorkingMode, List<string>> ChannelTitleListByMode { get { return _channelTitleListByMode; } }
        public override Dictionary<WorkingMode, List<string>> CartridgeTitleListByMode { get { return _cartridgeTitleListByMode; } }
        /// <summary>
        /// Comes from the JSON file when one exists and parses, so its channel lists can differ
        /// from the defaults in SetDefaultAllCartridgesPerChannelList.
        /// </summary>
        public override List<List<CartridgeIndex>> AllCartridgesPerChannelList { get { return _allCartridgesPerChannelList; } }

        #endregion //public properties

        #region constructor
        /// <summary>
        /// The field initializers above run before the base constructor, so the tables already
        /// exist when base code runs. In the body, the file-creation flag must be set before
        /// SetAllCartridgesPerChannelList reads it. Relation lists are built for all four modes
        /// before the title lists, and the alerts come last.
        /// </summary>
        public MachineConfigurationSolvato4KG(string dataFolderPath): base(dataFolderPath)
        {
            _isAllCartridgesPerChannelConfigFileCreationNeeded = true;
            SetAllCartridgesPerChannelList();
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighSpeed_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.SuperHighSpeed_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_HighSpeed);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_SuperHighSpeed);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighSpeed_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.SuperHighSpeed_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_HighSpeed);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_SuperHighSpeed);
            // Reads only _cartridgeList and the CycloneErrorsAlerts arrays, so its place after the
            // mode tables has no data dependency on them.
            SetCartridgeAlerts();
        }
        #endregion //constructor

        #region public methods
        public override string GetRunPrintJobFilePath()
        {
            // Builds a rooted single-segment fragment: the platform separator followed by the
            // model. The result is "/J450" where the separator is '/' and "\J450" where it is '\'.
            return Path.DirectorySeparatorChar.ToString() + SOLVATO4KG_MACHINE_MODEL;
        }

        public override List<string> GetChannelTitleListByMode(WorkingMode mode)
        {
            // Both branches return the same six titles, Ch0 to Ch5, so the mode never changes the
            // result. Each call creates a new list, so a caller may modify it without touching
            // other callers.
            switch(mode)
            {
                case WorkingMode.HighSpeed_Dental:
                case WorkingMode.Standard_HighSpeed:
                    return new List<string> { "Ch0", "Ch1", "Ch2", "Ch3", "Ch4", "Ch5" };
                case WorkingMode.SuperHighSpeed_Dental:
                case WorkingMode.Standard_SuperHighSpeed:
                default:
                    return new List<string> { "Ch0", "Ch1", "Ch2", "Ch3", "Ch4", "Ch5" };
            }
        }

        public override List<ChannelType> GetChannelUsageByMode(WorkingMode mode)
        {
            // Gives Model and Support for channels 0 to 5 in order. SuperHighSpeed_Dental yields 3
            // Model and 3 Support, and HighSpeed_Dental yields 4 and 2. Both Standard modes, and
            // any mode not listed, yield 5 Model with a single Support on channel 5.
            switch (mode)
            {
                case WorkingMode.SuperHighSpeed_Dental:
                    return new List<ChannelType> { ChannelType.Model, ChannelType.Model, ChannelType.Model, ChannelType.Support, ChannelType.Support, ChannelType.Support };
                case WorkingMode.HighSpeed_Dental:
                    return new List<ChannelType>  { ChannelType.Model, ChannelType.Model, ChannelType.Model,ChannelType.Model, ChannelType.Support, ChannelType.Support };
                case WorkingMode.Standard_HighSpeed:
                case WorkingMode.Standard_SuperHighSpeed:
                default:
                    return new List<ChannelType> { ChannelType.Model, ChannelType.Model, ChannelType.Model, ChannelType.Model, ChannelType.Model, ChannelType.Support };
            }
        }

        #endregion //public methods

        #region protected methods
        protected override List<List<CartridgeIndex>> BuildCartridgeListByMode(WorkingMode mode)
        {
            // Returns one inner list per channel, for channels 0 to 5, holding the cartridge
            // indexes assigned to it. In the super-high-speed layout, channels 0-2 share
            // cartridges 0-3 and channels 3-5 share 4-5. In the high-speed layout cartridges go in
            // pairs: 0-1 for channels 0-1, 2-3 for channels 2-3, and 4-5 for channels 4-5. Any
            // other mode returns null.
            switch (mode)
            {
                case WorkingMode.SuperHighSpeed_Dental:
                case WorkingMode.Standard_SuperHighSpeed:
                    return new List<List<CartridgeIndex>>{new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1, CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1, CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1, CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 }};
                case WorkingMode.HighSpeed_Dental:
                case WorkingMode.Standard_HighSpeed:
                    return new List<List<CartridgeIndex>>{new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 }};
                default:
                    return null;
            }
        }

        public override List<string> GetCartridgeTitleListByMode(WorkingMode mode)
        {
            // Ignores the mode: cartridges 0 to 5 always get the titles M1, M2, M3, M4, S1 and S2,
            // in that order, in a new list on each call.
            return new List<string> { "M1", "M2", "M3", "M4", "S1", "S2" };
        }

        private void SetAllCartridgesPerChannelList()
        {
            // A null or empty data folder skips all file access and uses the default list.
            if (!string.IsNullOrEmpty(_dataFolderPath))
            {
                var allCartridgesPerChannelFilePath = Path.Combine(_dataFolderPath, _allCartridgesPerChannelConfigFile);
                if (!File.Exists(allCartridgesPerChannelFilePath)) 
                {
                    // The defaults are set first so that the write below serializes them. A failed
                    // directory creation or write is only logged, and the in-memory defaults stay
                    // in use.
                    SetDefaultAllCartridgesPerChannelList();
                    if (_isAllCartridgesPerChannelConfigFileCreationNeeded)
                    {
                        try
                        {
                            // CreateDirectory does nothing when the folder already exists. It
                            // makes the write possible when the data folder has not been created
                            // yet.
                            Directory.CreateDirectory(Path.GetDirectoryName(allCartridgesPerChannelFilePath));
                            // The list is wrapped before it is serialized and read back through
                            // the same wrapper type, so the file holds the wrapper's shape,
                            // indented.
                            var allCartridgesPerChannelSerializableList = new AllCartridgesPerChannelListWrapper(_allCartridgesPerChannelList);
                            File.WriteAllText(allCartridgesPerChannelFilePath, JsonConvert.SerializeObject(allCartridgesPerChannelSerializableList, Newtonsoft.Json.Formatting.Indented));
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Alert, $"Exception thrown saving file {allCartridgesPerChannelFilePath}");
                            Logger.Log(ex);
                        }
                    }
                }
                else
                {
                    // An existing file takes precedence over the defaults. A read or JSON error
                    // logs an Alert, the exception and a Warn, then falls back to the default list
                    // without rewriting the file.
                    try
                    {
                        AllCartridgesPerChannelListWrapper configWrapper = JsonConvert.DeserializeObject<AllCartridgesPerChannelListWrapper>(File.ReadAllText(allCartridgesPerChannelFilePath));
                        _allCartridgesPerChannelList = configWrapper?.AllCartridgesPerChannelList;
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Alert, $"Exception thrown deserializing system configuration {allCartridgesPerChannelFilePath}");
                        Logger.Log(ex);
                        Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Warn, $"Using default allCartridgesPerChannelList");
                        SetDefaultAllCartridgesPerChannelList();
                    }
                }
            }
            else
                SetDefaultAllCartridgesPerChannelList();
        }

        private void SetDefaultAllCartridgesPerChannelList()
        {
            // Each channel's entry is the union of its two lists in BuildCartridgeListByMode.
            // Channel 3 takes 4-5 in the super-high-speed layout and 2-3 in the high-speed layout,
            // so here it gets 2, 3, 4 and 5. Channel 0 takes 0-3 and 0-1, which gives 0-3.
            _allCartridgesPerChannelList =  new List<List<CartridgeIndex>>{new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1, CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1, CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0, CartridgeIndex.CartridgeIndex1, CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex2, CartridgeIndex.CartridgeIndex3, CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 },
                                                          new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex4, CartridgeIndex.CartridgeIndex5 }};
        }

        /// <summary>
        /// Fills 23 per-cartridge alert arrays, each with one slot per entry of _cartridgeList,
        /// from the shared CycloneErrorsAlerts tables.
        /// </summary>
        protected override void SetCartridgeAlerts()
        {
            // With six cartridges, listLength is 6, sourceListLength is 5 and sourceIndex is 5.
            // index is the last position of CycloneErrorsAlerts.CartridgeInvalidBayless.
            var listLength = _cartridgeList.Length;
            var sourceListLength = listLength - 1;
            var sourceIndex = _cartridgeList.Length - 1;
            var index = CycloneErrorsAlerts.CartridgeInvalidBayless.Length - 1;
            CartridgeInvalid = new Error[listLength];
            CartridgeInvalidWarning = new Error[listLength];
            CartridgeMaterialUnlicensed = new Error[listLength];
            CartridgeMaterialUnlicensedWarning = new Error[listLength];
            CartridgeExpired = new Error[listLength];
            CartridgeExpiredWarning = new Error[listLength];
            CartridgeAlmostExpiredWarning = new Error[listLength];
            CartridgeMismatch = new Error[listLength];
            CartridgeMismatchWarning = new Error[listLength];
            CartridgeLevelConflict = new Error[listLength];
            CartridgeLevelConflictWarning = new Error[listLength];
            CartridgeLoadCellAccuracy = new Error[listLength];
            CartridgeLoadCellAccuracyWarning = new Error[listLength];
            CartridgeLoadCellDisconnected = new Error[listLength];
            CartridgeLoadCellDisconnectedWarning = new Error[listLength];
            CartridgeLcNotCalibrated = new Error[listLength];
            CartridgeLcNotCalibratedWarning = new Error[listLength];
            CartridgeDisabledDueToFillingTimeout = new Error[listLength];
            CartridgeDisabledDueToFillingTimeoutWarning = new Error[listLength];
            CartridgeMissingChannelLevelAlert = new Error[listLength];
            CartridgeMissingChannelLevelAlertWarning = new Error[listLength];
            CartridgeLevelEmptyChannelLevelAlert = new Error[listLength];
            CartridgeLevelEmptyChannelLevelAlertWarning = new Error[listLength];

            // Slots 0 to 4 take the first five entries of each source array unchanged. Array.Copy
            // throws if a source array has fewer than five entries.
            Array.Copy(CycloneErrorsAlerts.CartridgeInvalidBayless, CartridgeInvalid, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeInvalidBaylessWarning, CartridgeInvalidWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeMaterialUnlicensedBayless, CartridgeMaterialUnlicensed, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeMaterialUnlicensedBaylessWarning, CartridgeMaterialUnlicensedWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeExpiredBayless, CartridgeExpired, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeExpiredBaylessWarning, CartridgeExpiredWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeAlmostExpiredBaylessWarning, CartridgeAlmostExpiredWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeMismatchBayless, CartridgeMismatch, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeMismatchBaylessWarning, CartridgeMismatchWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLevelConflictBayless, CartridgeLevelConflict, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLevelConflictBaylessWarning, CartridgeLevelConflictWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellAccuracyBayless, CartridgeLoadCellAccuracy, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellAccuracyBaylessWarning, CartridgeLoadCellAccuracyWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless, CartridgeLoadCellDisconnected, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBaylessWarning, CartridgeLoadCellDisconnectedWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLcNotCalibratedBayless, CartridgeLcNotCalibrated, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLcNotCalibratedBaylessWarning, CartridgeLcNotCalibratedWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutBayless, CartridgeDisabledDueToFillingTimeout, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutBaylessWarning, CartridgeDisabledDueToFillingTimeoutWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeMissingChannelLevelAlert, CartridgeMissingChannelLevelAlert, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeMissingWarningChannelLevelAlert, CartridgeMissingChannelLevelAlertWarning, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLevelEmptyChannelLevelAlert, CartridgeLevelEmptyChannelLevelAlert, sourceListLength);
            Array.Copy(CycloneErrorsAlerts.CartridgeLevelEmptyWarningChannelLevelAlert, CartridgeLevelEmptyChannelLevelAlertWarning, sourceListLength);

            // The last slot takes the source's entry at index, not entry 5. With eight-entry
            // sources, slots 0-4 get entries 0-4 and slot 5 gets entry 7; with six-entry sources
            // the result equals a straight copy. The same index, taken from
            // CartridgeInvalidBayless, is used for every source array, so each one must be at
            // least that long.
            CartridgeInvalid[sourceIndex] = CycloneErrorsAlerts.CartridgeInvalidBayless[index];
            CartridgeInvalidWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeInvalidBaylessWarning[index];
            CartridgeMaterialUnlicensed[sourceIndex] = CycloneErrorsAlerts.CartridgeMaterialUnlicensedBayless[index];
            CartridgeMaterialUnlicensedWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeMaterialUnlicensedBaylessWarning[index];
            CartridgeExpired[sourceIndex] = CycloneErrorsAlerts.CartridgeExpiredBayless[index];
            CartridgeExpiredWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeExpiredBaylessWarning[index];
            CartridgeAlmostExpiredWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeAlmostExpiredBaylessWarning[index];
            CartridgeMismatch[sourceIndex] = CycloneErrorsAlerts.CartridgeMismatchBayless[index];
            CartridgeMismatchWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeMismatchBaylessWarning[index];
            CartridgeLevelConflict[sourceIndex] = CycloneErrorsAlerts.CartridgeLevelConflictBayless[index];
            CartridgeLevelConflictWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeLevelConflictBaylessWarning[index];
            CartridgeLoadCellAccuracy[sourceIndex] = CycloneErrorsAlerts.CartridgeLoadCellAccuracyBayless[index];
            CartridgeLoadCellAccuracyWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeLoadCellAccuracyBaylessWarning[index];
            CartridgeLoadCellDisconnected[sourceIndex] = CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[index];
            CartridgeLoadCellDisconnectedWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBaylessWarning[index];
            CartridgeLcNotCalibrated[sourceIndex] = CycloneErrorsAlerts.CartridgeLcNotCalibratedBayless[index];
            CartridgeLcNotCalibratedWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeLcNotCalibratedBaylessWarning[index];
            CartridgeDisabledDueToFillingTimeout[sourceIndex] = CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutBayless[index];
            CartridgeDisabledDueToFillingTimeoutWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutBaylessWarning[index];
            CartridgeMissingChannelLevelAlert[sourceIndex] = CycloneErrorsAlerts.CartridgeMissingChannelLevelAlert[index];
            CartridgeMissingChannelLevelAlertWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeMissingWarningChannelLevelAlert[index];
            CartridgeLevelEmptyChannelLevelAlert[sourceIndex] = CycloneErrorsAlerts.CartridgeLevelEmptyChannelLevelAlert[index];
            CartridgeLevelEmptyChannelLevelAlertWarning[sourceIndex] = CycloneErrorsAlerts.CartridgeLevelEmptyWarningChannelLevelAlert[index];
        }
        #endregion //protected methods
    }
}
