/*
 * Supplies one machine model's fixed hardware layout to MachineConfigurationBase: six material
 * channels, each fed by an upper and a lower cartridge out of twelve, three print heads, and the
 * parameter, counter, connection-mask and alert tables sized to match. Most tables are arrays or
 * dictionaries built in field initializers and handed out by overridden properties, so a value's
 * position carries its meaning (channel, cartridge or tag order). The constructor builds the
 * all-cartridges grouping. It then registers relation lists and title lists for fifteen working
 * modes and finally fills the per-cartridge alert arrays. Per-mode queries for channel titles,
 * channel usage and cartridge titles switch on WorkingMode and build a fresh list on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Services.Errors;

namespace Common.Services
{
    /// <summary>
    /// Channel k is paired with cartridges 2k and 2k+1 throughout this class: in the wash map, both
    /// cartridge groupings and the filter counters. CanCartridgeFeedMultiChannels returns false,
    /// which matches each cartridge sitting in exactly one channel's pair.
    /// </summary>
    public class MachineConfigurationSolvato : MachineConfigurationBase
    {
        /// <summary>
        /// Returned unchanged by MachineModel.
        /// </summary>
        private const string SOLVATO_MACHINE_MODEL = "J550";

        /// <summary>
        /// These counter properties return the same static arrays on every call. The two filter
        /// tables hold twelve entries in channel order, upper bay before lower bay; the per-channel
        /// weight tables hold six and the head tables three.
        /// </summary>
        public override CounterIDs[] MaterialFilterWeightCounters => _materialFilterWeightCounters;
        public override CounterIDs[] MaterialFiltersOnTimeCounters => _materialFilterOnTimeCounters;
        public override CounterIDs[] WeightPrintedChannelsCounters => _weightPrintedChannelsCounters;
        public override CounterIDs[] MaterialPhWeightChannelsCounters => _materialPhWeightChannelsCounters;
        public override CounterIDs[] MaterialPumpWorkTimeCounters => _materialPumpWorkTimeCounters;
        public override CounterIDs[] PrintingHeadOnTimeCounters => _printingHeadOnTimeCounters;
        public override CounterIDs[] PrintingHeadPrintTimeCounters => _printingHeadPrintTimeCounters;

        /// <summary>
        /// Keys pair a channel with one of its two cartridges. The backing map is a per-instance
        /// field, unlike the static tables.
        /// </summary>
        protected override IDictionary<(int channel, CartridgeIndex cartridgeIndex), ParameterIDs> MaterialWeightToWashParamIdsMap =>
            _materialWeightToWashParamIdsMap;

        /// <summary>
        /// Null until the constructor calls SetAllCartridgesPerChannelList; from then on it holds
        /// six lists of two cartridges each.
        /// </summary>
        private List<List<CartridgeIndex>> _allCartridgesPerChannelList;
        public override List<List<CartridgeIndex>> AllCartridgesPerChannelList => _allCartridgesPerChannelList;
        /// <summary>
        /// Returns the six values of _materialToHeadMap as they stand; HeadsInUse lists three
        /// heads.
        /// </summary>
        public override int[] MaterialToHeadMap => _materialToHeadMap;
        public override bool[] ChannelsInUse => _channelsInUse;

        public override bool[] HeadsInUse => _headsInUse;

        /// <summary>
        /// One ratio per channel, indexed by channel number 0 to 5.
        /// </summary>
        public override float[] ChannelResevoirVolumeRatioParam => _channelResevoirVolumeRatioParam;

        public override float[] MaterialRefillAlarmThresholdParam => _materialRefillAlarmThresholdParam;

        public override ParameterIDs[] ExpectedMaterials => _expectedMaterials;
        /// <summary>
        /// Both load-cell tables are indexed by cartridge but name parameters in tag order; see
        /// _cartridgeLoadCellSlopeParameterIds.
        /// </summary>
        public override ParameterIDs[] CartridgeLoadCellSlopeParameterIds => _cartridgeLoadCellSlopeParameterIds;
        public override ParameterIDs[] CartridgeLoadCellOffsetParameterIds => _cartridgeLoadCellOffsetParameterIds;
        /// <summary>
        /// The twelve cartridges split into six disjoint pairs, one pair per channel, so no
        /// cartridge appears under two channels.
        /// </summary>
        public override bool CanCartridgeFeedMultiChannels => false;
        public override bool MaterialDoorPresent => true;
        public override int DefaultUpgradeCurrentMode => 2;
        public override string MachineModel => SOLVATO_MACHINE_MODEL;

        public override MachineType MachineType => MachineType.Solvato;
        public override bool IsReuseCartridgesBetweenMrwIterations => true;
        public override int HowMaskUpperBorder => 0b1010;  // 10

        /// <summary>
        /// Equals both the cartridge count and the number of pump work-time counters.
        /// </summary>
        public override int NumOfMaterialPumps => 12;
        public override int NumOfLoadCellCycles => 2;

        public override WasteLocation WasteLocation => WasteLocation.SeparateUnit;
        public override string FirmwareUpgradeFolderPathPrefix => "Solvato.";
        public override string SecondaryBoardJsonConstant => "tmb";

        /// <summary>
        /// Six low bits set. The first six entries of _phConnectionMaskAlertsCodesList are
        /// PrintheadDataCorrupted codes, two per entry, and the last two are None.
        /// </summary>
        public override int PhExpectedConnectionMask => 0b00111111;  // 63
        /// <summary>
        /// No expected bits, paired with a DTB alert list made only of None codes.
        /// </summary>
        public override int DtbExpectedConnectionMask => 0b00000000;  // 0
        /// <summary>
        /// Thirteen low bits set (2^13 - 1 = 8191). Positions 0 to 11 of
        /// _tmbConnectionMaskAlertsCodesList are cartridge load-cell codes, position 12 is the
        /// waste load-cell code, and positions 13 to 15 are None.
        /// </summary>
        public override int TmbExpectedConnectionMask => 0b0001111111111111;  // 8191

        /// <summary>
        /// Each call returns the same alert-code array instance, not a copy.
        /// </summary>
        public override uint[] PhConnectionMaskAlertsCodes => _phConnectionMaskAlertsCodesList;
        public override uint[] DtbConnectionMaskAlertsCodes => _dtbConnectionMaskAlertsCodesList;
        public override uint[] TmbConnectionMaskAlertsCodes => _tmbConnectionMaskAlertsCodesList;

        public override CartridgeIndex[] CartridgeList => _cartridgeList;
        /// <summary>
        /// Entry i is the tag number for cartridge i; for example, cartridge 1 maps to tag 6 and
        /// cartridge 2 to tag 1.
        /// </summary>
        public override int[] CartridgeToTagMapping => _cartridgeToTagMapping;

        public override ParameterIDs GenericFeatureID => ParameterIDs.J55GenericFeature;

        /// <summary>
        /// Returns only the platform's directory separator, a backslash on Windows and a forward
        /// slash on Unix-like systems, with nothing before or after it.
        /// </summary>
        public override string GetRunPrintJobFilePath()
        {
            return Path.DirectorySeparatorChar.ToString();
        }

        protected override string GeoCalibrationMotionFile => "MotionPlan.json";

        public override int MaxWasteLevelForBootAfterShutDown => 75;

        /// <summary>
        /// These four per-mode maps are exposed by the overridden ChannelToCartridgeListByMode,
        /// CartridgeToChannelsListByMode, ChannelTitleListByMode and CartridgeTitleListByMode
        /// properties. Nothing in this class adds entries to them directly.
        /// </summary>
        private readonly Dictionary<WorkingMode, List<List<CartridgeIndex>>> _channelToCartridgeListByMode =
            new Dictionary<WorkingMode, List<List<CartridgeIndex>>>();

        private readonly Dictionary<WorkingMode, List<List<int>>> _cartridgeToChannelsListByMode =
            new Dictionary<WorkingMode, List<List<int>>>();

        private readonly Dictionary<WorkingMode, List<string>> _channelTitleListByMode =
            new Dictionary<WorkingMode, List<string>>();

        private readonly Dictionary<WorkingMode, List<string>> _cartridgeTitleListByMode =
            new Dictionary<WorkingMode, List<string>>();

        /// <summary>
        /// Twelve cartridges in index order. Its Length sizes every alert array in
        /// SetCartridgeAlerts and the title array in GetCartridgeTitleListByMode.
        /// </summary>
        private readonly CartridgeIndex[] _cartridgeList =
        {
            CartridgeIndex.CartridgeIndex0,
            CartridgeIndex.CartridgeIndex1,
            CartridgeIndex.CartridgeIndex2,
            CartridgeIndex.CartridgeIndex3,
            CartridgeIndex.CartridgeIndex4,
            CartridgeIndex.CartridgeIndex5,
            CartridgeIndex.CartridgeIndex6,
            CartridgeIndex.CartridgeIndex7,
            CartridgeIndex.CartridgeIndex8,
            CartridgeIndex.CartridgeIndex9,
            CartridgeIndex.CartridgeIndex10,
            CartridgeIndex.CartridgeIndex11
        };

        /// <summary>
        /// Eight codes, read by position. Positions 0 and 1 carry PrintheadDataCorrupted[0], 2 and
        /// 3 carry [1], and 4 and 5 carry [2], covering the six bits set in
        /// PhExpectedConnectionMask. Positions 6 and 7 carry None.
        /// </summary>
        private readonly uint[] _phConnectionMaskAlertsCodesList =
        {
            CycloneErrorsAlerts.PrintheadDataCorrupted[0].Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[0].Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[1].Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[1].Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[2].Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[2].Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
        };

        /// <summary>
        /// All eight positions are None, consistent with DtbExpectedConnectionMask being zero.
        /// </summary>
        private readonly uint[] _dtbConnectionMaskAlertsCodesList =
        {
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
        };

        /// <summary>
        /// Sixteen codes ordered by tag, the inverse of _cartridgeToTagMapping. Position p holds
        /// CartridgeLoadCellDisconnected[c], where c is the cartridge whose tag is p. So position 1
        /// holds [2], because cartridge 2 maps to tag 1, and position 6 holds [1], because
        /// cartridge 1 maps to tag 6. Position 12 is the waste load cell, and 13 to 15 are None,
        /// outside the thirteen bits of TmbExpectedConnectionMask.
        /// </summary>
        private readonly uint[] _tmbConnectionMaskAlertsCodesList =
        {
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[0].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[2].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[4].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[6].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[8].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[10].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[1].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[3].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[5].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[7].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[9].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnected[11].Code,
            CycloneErrorsAlerts.WasteLoadCellDisconnectedError.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code
        };

        /// <summary>
        /// Six values, returned as this same static array by MaterialToHeadMap.
        /// </summary>
        private static readonly int[] _materialToHeadMap =
        {
            2,
            3,
            4,
            5,
            6,
            1
        };

        /// <summary>
        /// Twelve entries, keying channel k with cartridges 2k and 2k+1, the same pairing as
        /// SetAllCartridgesPerChannelList. A pair outside that pairing, such as (0,
        /// CartridgeIndex2), has no entry, so a dictionary indexer lookup on it throws
        /// KeyNotFoundException.
        /// </summary>
        protected readonly IDictionary<(int channelNum, CartridgeIndex cartridgeIndex), ParameterIDs>
            _materialWeightToWashParamIdsMap = new Dictionary<(int, CartridgeIndex), ParameterIDs>
            {
                {
                    (0, CartridgeIndex.CartridgeIndex0),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw0},
                {
                    (0, CartridgeIndex.CartridgeIndex1),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw1
                },
                {
                    (1, CartridgeIndex.CartridgeIndex2),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw2
                },
                {
                    (1, CartridgeIndex.CartridgeIndex3),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw3
                },
                {
                    (2, CartridgeIndex.CartridgeIndex4),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw4
                },
                {
                    (2, CartridgeIndex.CartridgeIndex5),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw5
                },
                {
                    (3, CartridgeIndex.CartridgeIndex6),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw6
                },
                {
                    (3, CartridgeIndex.CartridgeIndex7),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw7
                },
                {
                    (4, CartridgeIndex.CartridgeIndex8),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw8
                },
                {
                    (4, CartridgeIndex.CartridgeIndex9),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw9
                },
                {
                    (5, CartridgeIndex.CartridgeIndex10),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw10
                },
                {
                    (5, CartridgeIndex.CartridgeIndex11),
                    ParameterIDs.MaterialWeightMgNeededToWashAfterMrw11
                }
            };

        /// <summary>
        /// Six channel flags, all true.
        /// </summary>
        private static readonly bool[] _channelsInUse =
        {
            true, true, true, true, true, true
        };

        /// <summary>
        /// Three head flags, all true, matching the three head on-time and print-time counters.
        /// </summary>
        private static readonly bool[] _headsInUse =
        {
            true, true, true
        };

        /// <summary>
        /// One ratio per channel, starting at channel 0.
        /// </summary>
        private static readonly float[] _channelResevoirVolumeRatioParam =
        {
            1.0f, // The material unit have no relationships to the channel' type, there for it always 1
            1.28f,
            1.83f,
            1.68f,
            1.076f,
            1.16f
        };

        // In g
        private static readonly float[] _materialRefillAlarmThresholdParam =
        {
            4.14f, // Ch0
            5.4f, // Ch1
            7.9f, // Ch2
            7.22f, // Ch3
            4.49f, // Ch4
            5.346f // Ch5
        };

        /// <summary>
        /// One expected-material parameter per channel, channel 0 to 5 in order.
        /// </summary>
        private static readonly ParameterIDs[] _expectedMaterials =
        {
            ParameterIDs.ExpectedMaterialCh0,
            ParameterIDs.ExpectedMaterialCh1,
            ParameterIDs.ExpectedMaterialCh2,
            ParameterIDs.ExpectedMaterialCh3,
            ParameterIDs.ExpectedMaterialCh4,
            ParameterIDs.ExpectedMaterialCh5
        };

        /// <summary>
        /// Indexed by cartridge, but each entry is the slope parameter numbered by that cartridge's
        /// tag: entry i is CartridgeLoadCellSlope{_cartridgeToTagMapping[i]}. So entry 1 is Slope6
        /// and entry 2 is Slope1. Reordering this table or the tag mapping without the other breaks
        /// that link.
        /// </summary>
        private static readonly ParameterIDs[] _cartridgeLoadCellSlopeParameterIds =
        {
            ParameterIDs.CartridgeLoadCellSlope0,
            ParameterIDs.CartridgeLoadCellSlope6,
            ParameterIDs.CartridgeLoadCellSlope1,
            ParameterIDs.CartridgeLoadCellSlope7,
            ParameterIDs.CartridgeLoadCellSlope2,
            ParameterIDs.CartridgeLoadCellSlope8,
            ParameterIDs.CartridgeLoadCellSlope3,
            ParameterIDs.CartridgeLoadCellSlope9,
            ParameterIDs.CartridgeLoadCellSlope4,
            ParameterIDs.CartridgeLoadCellSlope10,
            ParameterIDs.CartridgeLoadCellSlope5,
            ParameterIDs.CartridgeLoadCellSlope11,
        };

        /// <summary>
        /// Same tag ordering as the slope table; for example, entry 3 is Offset7 because cartridge
        /// 3 maps to tag 7.
        /// </summary>
        private static readonly ParameterIDs[] _cartridgeLoadCellOffsetParameterIds =
        {
            ParameterIDs.CartridgeLoadCellOffset0,
            ParameterIDs.CartridgeLoadCellOffset6,
            ParameterIDs.CartridgeLoadCellOffset1,
            ParameterIDs.CartridgeLoadCellOffset7,
            ParameterIDs.CartridgeLoadCellOffset2,
            ParameterIDs.CartridgeLoadCellOffset8,
            ParameterIDs.CartridgeLoadCellOffset3,
            ParameterIDs.CartridgeLoadCellOffset9,
            ParameterIDs.CartridgeLoadCellOffset4,
            ParameterIDs.CartridgeLoadCellOffset10,
            ParameterIDs.CartridgeLoadCellOffset5,
            ParameterIDs.CartridgeLoadCellOffset11,
        };

        /// <summary>
        /// Two counters per channel, upper bay then lower bay, so channel k's counters sit at
        /// positions 2k and 2k+1, the same positions as its cartridges.
        /// </summary>
        private static CounterIDs[] _materialFilterWeightCounters =
        {
            CounterIDs.MaterialFilterWeightUpperBayChannel0,
            CounterIDs.MaterialFilterWeightLowerBayChannel0,
            CounterIDs.MaterialFilterWeightUpperBayChannel1,
            CounterIDs.MaterialFilterWeightLowerBayChannel1,
            CounterIDs.MaterialFilterWeightUpperBayChannel2,
            CounterIDs.MaterialFilterWeightLowerBayChannel2,
            CounterIDs.MaterialFilterWeightUpperBayChannel3,
            CounterIDs.MaterialFilterWeightLowerBayChannel3,
            CounterIDs.MaterialFilterWeightUpperBayChannel4,
            CounterIDs.MaterialFilterWeightLowerBayChannel4,
            CounterIDs.MaterialFilterWeightUpperBayChannel5,
            CounterIDs.MaterialFilterWeightLowerBayChannel5
        };

        /// <summary>
        /// Same channel-and-bay order as _materialFilterWeightCounters.
        /// </summary>
        private static CounterIDs[] _materialFilterOnTimeCounters =
        {
            CounterIDs.MaterialFilterOnTimeUpperBayChannel0,
            CounterIDs.MaterialFilterOnTimeLowerBayChannel0,
            CounterIDs.MaterialFilterOnTimeUpperBayChannel1,
            CounterIDs.MaterialFilterOnTimeLowerBayChannel1,
            CounterIDs.MaterialFilterOnTimeUpperBayChannel2,
            CounterIDs.MaterialFilterOnTimeLowerBayChannel2,
            CounterIDs.MaterialFilterOnTimeUpperBayChannel3,
            CounterIDs.MaterialFilterOnTimeLowerBayChannel3,
            CounterIDs.MaterialFilterOnTimeUpperBayChannel4,
            CounterIDs.MaterialFilterOnTimeLowerBayChannel4,
            CounterIDs.MaterialFilterOnTimeUpperBayChannel5,
            CounterIDs.MaterialFilterOnTimeLowerBayChannel5
        };

        /// <summary>
        /// One counter per channel, six in all.
        /// </summary>
        private static CounterIDs[] _weightPrintedChannelsCounters =
        {
            CounterIDs.WeightPrintedChannel0,
            CounterIDs.WeightPrintedChannel1,
            CounterIDs.WeightPrintedChannel2,
            CounterIDs.WeightPrintedChannel3,
            CounterIDs.WeightPrintedChannel4,
            CounterIDs.WeightPrintedChannel5
        };

        /// <summary>
        /// Same per-channel order as _weightPrintedChannelsCounters.
        /// </summary>
        private static CounterIDs[] _materialPhWeightChannelsCounters =
        {
            CounterIDs.MaterialPhWeightChannel0,
            CounterIDs.MaterialPhWeightChannel1,
            CounterIDs.MaterialPhWeightChannel2,
            CounterIDs.MaterialPhWeightChannel3,
            CounterIDs.MaterialPhWeightChannel4,
            CounterIDs.MaterialPhWeightChannel5
        };

        /// <summary>
        /// One counter per cartridge, in cartridge index order, twelve in all.
        /// </summary>
        private static CounterIDs[] _materialPumpWorkTimeCounters =
        {
            CounterIDs.MaterialPumpWorkTimeCartridge0,
            CounterIDs.MaterialPumpWorkTimeCartridge1,
            CounterIDs.MaterialPumpWorkTimeCartridge2,
            CounterIDs.MaterialPumpWorkTimeCartridge3,
            CounterIDs.MaterialPumpWorkTimeCartridge4,
            CounterIDs.MaterialPumpWorkTimeCartridge5,
            CounterIDs.MaterialPumpWorkTimeCartridge6,
            CounterIDs.MaterialPumpWorkTimeCartridge7,
            CounterIDs.MaterialPumpWorkTimeCartridge8,
            CounterIDs.MaterialPumpWorkTimeCartridge9,
            CounterIDs.MaterialPumpWorkTimeCartridge10,
            CounterIDs.MaterialPumpWorkTimeCartridge11
        };

        /// <summary>
        /// One counter per head; three heads, as in _headsInUse.
        /// </summary>
        private static CounterIDs[] _printingHeadOnTimeCounters =
        {
            CounterIDs.PrintingHeadOnTime0,
            CounterIDs.PrintingHeadOnTime1,
            CounterIDs.PrintingHeadOnTime2
        };

        /// <summary>
        /// Same three-head order as _printingHeadOnTimeCounters.
        /// </summary>
        private static CounterIDs[] _printingHeadPrintTimeCounters =
        {
            CounterIDs.PrintingHeadPrintTime0,
            CounterIDs.PrintingHeadPrintTime1,
            CounterIDs.PrintingHeadPrintTime2
        };

        /// <summary>
        /// Initializes the required mapping between chanels and cartridges.
        /// </summary>
        public MachineConfigurationSolvato(string dataFolderPath) : base(dataFolderPath)
        {
            // C# runs this class's instance field initializers before the base constructor, so
            // _cartridgeList and the four per-mode dictionaries already exist here. From this call
            // on, AllCartridgesPerChannelList no longer returns null.
            SetAllCartridgesPerChannelList();
            // Fifteen modes are registered, and each appears in BuildCartridgeListByMode's case
            // list, which returns null for any other mode. Draft and SuperHighSpeed are not
            // registered here.
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.LongPrint);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.LongPrint_WaterSolubleSupport);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.LongPrint_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighMix);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighMix_WaterSolubleSupport);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighMix_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighSpeed);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighSpeed_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighSpeed_WaterSolubleSupport);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.SuperHighSpeed_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_WaterSolubleSupport);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_HighSpeed);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_SuperHighSpeed);
            // The same fifteen modes, in the same order, get title lists, keeping both groups of
            // registrations aligned.
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.LongPrint);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.LongPrint_WaterSolubleSupport);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.LongPrint_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighMix);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighMix_WaterSolubleSupport);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighMix_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighSpeed);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighSpeed_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighSpeed_WaterSolubleSupport);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.SuperHighSpeed_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_WaterSolubleSupport);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_HighSpeed);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_SuperHighSpeed);
            // Runs last. It depends only on _cartridgeList.Length, which its field initializer has
            // already set.
            SetCartridgeAlerts();
        }

        /// <summary>
        /// Every mode, named in a case or not, reaches the same body and gets a new list of six
        /// titles, M1 to M5 and S. A caller may change the returned list without affecting later
        /// calls.
        /// </summary>
        public override List<string> GetChannelTitleListByMode(WorkingMode mode)
        {
            List<string> res;
            switch (mode)
            {
                case WorkingMode.HighMix:
                case WorkingMode.Draft:
                case WorkingMode.LongPrint:
                case WorkingMode.Standard:
                case WorkingMode.HighMix_WaterSolubleSupport:
                case WorkingMode.LongPrint_WaterSolubleSupport:
                case WorkingMode.Standard_WaterSolubleSupport:
                case WorkingMode.HighMix_Dental:
                case WorkingMode.LongPrint_Dental:
                case WorkingMode.Standard_Dental:
                case WorkingMode.HighSpeed_Dental:
                case WorkingMode.SuperHighSpeed_Dental:
                case WorkingMode.Standard_HighSpeed:
                case WorkingMode.Standard_SuperHighSpeed:
                case WorkingMode.HighSpeed:
                case WorkingMode.SuperHighSpeed:
                case WorkingMode.HighSpeed_WaterSolubleSupport:
                default:
                    res = new List<string>
                    {
                        "M1",
                        "M2",
                        "M3",
                        "M4",
                        "M5",
                        "S"
                    };
                    break;
            }

            return res;
        }

        /// <summary>
        /// Returns a new list of one ChannelType per channel, six in all. Entries can combine
        /// flags, and GetCartridgeTitleListByMode tests them with bitwise AND and OR.
        /// </summary>
        public override List<ChannelType> GetChannelUsageByMode(WorkingMode mode)
        {
            List<ChannelType> channelUsagesList;
            switch (mode)
            {
                // Four Model channels followed by two Support channels.
                case WorkingMode.LongPrint:
                case WorkingMode.LongPrint_WaterSolubleSupport:
                case WorkingMode.LongPrint_Dental:
                    channelUsagesList = new List<ChannelType>
                    {
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Support,
                        ChannelType.Support,
                    };
                    break;

                // Same four-Model, two-Support layout as the LongPrint group.
                case WorkingMode.HighSpeed_Dental:
                case WorkingMode.HighSpeed:
                case WorkingMode.HighSpeed_WaterSolubleSupport:
                    channelUsagesList = new List<ChannelType>
                    {
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Support,
                        ChannelType.Support,
                    };
                    break;

                // Three Model channels, then three Support channels.
                case WorkingMode.SuperHighSpeed_Dental:
                    channelUsagesList = new List<ChannelType>
                    {
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Support,
                        ChannelType.Support,
                        ChannelType.Support,
                    };
                    break;

                // Mixed layout in which several channels allow more than one type. Channel 0
                // accepts Model, Support or Clear, channel 3 is plain Model, and only channel 5 is
                // plain Support.
                case WorkingMode.HighMix:
                case WorkingMode.Standard:
                    channelUsagesList = new List<ChannelType>
                    {
                        ChannelType.Model | ChannelType.Support | ChannelType.Clear,
                        ChannelType.Model | ChannelType.Support,
                        ChannelType.Flexible | ChannelType.Support,
                        ChannelType.Model,
                        ChannelType.Opaque | ChannelType.Support,
                        ChannelType.Support,
                    };
                    break;


                // Every mode not named above, including Standard_Dental, HighMix_Dental,
                // HighMix_WaterSolubleSupport, Standard_HighSpeed and Draft, gets five Model
                // channels and one Support channel.
                default:
                    channelUsagesList = new List<ChannelType>
                    {
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Model,
                        ChannelType.Support,
                    };
                    break;
            }

            return channelUsagesList;
        }

        /// <summary>
        /// For each of the fifteen listed modes, returns a new list of six pairs: channel k holds
        /// cartridges 2k and 2k+1, and the first of each pair is the one
        /// GetCartridgeTitleListByMode titles Upper. Any other mode, such as Draft or
        /// SuperHighSpeed, gets null.
        /// </summary>
        protected override List<List<CartridgeIndex>> BuildCartridgeListByMode(WorkingMode mode)
        {
            List<List<CartridgeIndex>> cartridgeListLists;
            switch (mode)
            {
                case WorkingMode.HighMix:
                case WorkingMode.LongPrint:
                case WorkingMode.Standard:
                case WorkingMode.HighMix_WaterSolubleSupport:
                case WorkingMode.LongPrint_WaterSolubleSupport:
                case WorkingMode.Standard_WaterSolubleSupport:
                case WorkingMode.HighMix_Dental:
                case WorkingMode.LongPrint_Dental:
                case WorkingMode.Standard_Dental:
                case WorkingMode.HighSpeed_Dental:
                case WorkingMode.SuperHighSpeed_Dental:
                case WorkingMode.Standard_HighSpeed:
                case WorkingMode.Standard_SuperHighSpeed:
                case WorkingMode.HighSpeed:
                case WorkingMode.HighSpeed_WaterSolubleSupport:
                    cartridgeListLists = new List<List<CartridgeIndex>>
                    {
                        new List<CartridgeIndex>
                        {
                            CartridgeIndex.CartridgeIndex0,
                            CartridgeIndex.CartridgeIndex1
                        },
                        new List<CartridgeIndex>
                        {
                            CartridgeIndex.CartridgeIndex2,
                            CartridgeIndex.CartridgeIndex3
                        },
                        new List<CartridgeIndex>
                        {
                            CartridgeIndex.CartridgeIndex4,
                            CartridgeIndex.CartridgeIndex5
                        },
                        new List<CartridgeIndex>
                        {
                            CartridgeIndex.CartridgeIndex6,
                            CartridgeIndex.CartridgeIndex7
                        },
                        new List<CartridgeIndex>
                        {
                            CartridgeIndex.CartridgeIndex8,
                            CartridgeIndex.CartridgeIndex9
                        },
                        new List<CartridgeIndex>
                        {
                            CartridgeIndex.CartridgeIndex10,
                            CartridgeIndex.CartridgeIndex11
                        }
                    };
                    break;

                // Null rather than an empty list. GetCartridgeTitleListByMode indexes the result
                // without a null check, so it needs one of the listed modes.
                default:
                    cartridgeListLists = null;
                    break;
            }

            return cartridgeListLists;
        }

        /// <summary>
        /// Builds the same six-pair grouping that BuildCartridgeListByMode returns for its listed
        /// modes, but independent of mode and stored once in the field.
        /// </summary>
        private void SetAllCartridgesPerChannelList()
        {
            _allCartridgesPerChannelList = new List<List<CartridgeIndex>>
            {
                new List<CartridgeIndex>
                {
                    CartridgeIndex.CartridgeIndex0,
                    CartridgeIndex.CartridgeIndex1
                },
                new List<CartridgeIndex>
                {
                    CartridgeIndex.CartridgeIndex2,
                    CartridgeIndex.CartridgeIndex3
                },
                new List<CartridgeIndex>
                {
                    CartridgeIndex.CartridgeIndex4,
                    CartridgeIndex.CartridgeIndex5
                },
                new List<CartridgeIndex>
                {
                    CartridgeIndex.CartridgeIndex6,
                    CartridgeIndex.CartridgeIndex7
                },
                new List<CartridgeIndex>
                {
                    CartridgeIndex.CartridgeIndex8,
                    CartridgeIndex.CartridgeIndex9
                },
                new List<CartridgeIndex>
                {
                    CartridgeIndex.CartridgeIndex10,
                    CartridgeIndex.CartridgeIndex11
                }
            };
        }

        /// <summary>
        /// Builds one title per cartridge. The channel's usage decides whether a title has an Mn
        /// part, an Sn part or both, and the cartridge's place in its pair adds Upper or Lower.
        /// Titles are stored at the cartridge's enum value, and the result always has twelve
        /// entries. Trace for LongPrint (four Model, then two Support): channels 0 to 3 give
        /// M1Upper and M1Lower through M4Upper and M4Lower. Channel 4 is the first with Support, so
        /// lastSupportIndex becomes 3 and its number is 4 - 3 = 1, giving S1Upper and S1Lower;
        /// channel 5 then gives S2Upper and S2Lower.
        /// </summary>
        public override List<string> GetCartridgeTitleListByMode(WorkingMode mode)
        {
            var channelUsages = GetChannelUsageByMode(mode);
            var cartridgesIndex = BuildCartridgeListByMode(mode);
            var titleList = new string[_cartridgeList.Length];
            // Starts at -1. While it is still -1, a channel carrying the Support flag sets it to
            // that channel's index minus one, so that channel's support number comes out as 1.
            var lastSupportIndex = -1;

            for (var i = 0; i < channelUsages.Count; i++)
            {
                if ((channelUsages[i] & ChannelType.Support) != 0 && lastSupportIndex == -1)
                    lastSupportIndex = i - 1;

                // Expects cartridgesIndex to hold at least as many groups as channelUsages has
                // entries; both are six for the listed modes.
                for (var j = 0; j < cartridgesIndex[i].Count; j++)
                {
                    var titleStrBldr = new System.Text.StringBuilder(16);

                    // True whenever the usage has any flag besides Support. A pure Support channel
                    // therefore gets no Mn part, while a mixed one such as Model | Support gets
                    // both.
                    if ((channelUsages[i] | ChannelType.Support) != ChannelType.Support)
                        titleStrBldr.Append($"M{i + 1}");
                    // Adds a slash only between an Mn part and an Sn part, that is, when Support
                    // is set together with another flag.
                    if (((channelUsages[i] & ChannelType.Support) != 0) &&
                        (channelUsages[i] | ChannelType.Support) != ChannelType.Support)
                        titleStrBldr.Append("/");
                    if ((channelUsages[i] & ChannelType.Support) != 0)
                        titleStrBldr.Append($"S{i - lastSupportIndex}");
                    // Position 0 in a pair is titled Upper and any later position Lower; every
                    // pair here holds two cartridges.
                    titleStrBldr.Append(j == 0 ? "Upper" : "Lower");

                    // The cast turns the cartridge enum into its array slot. A cartridge absent
                    // from the grouping would keep a null title.
                    titleList[(int)cartridgesIndex[i][j]] = titleStrBldr.ToString();
                }
            }

            // Copies the array into a new list.
            return new List<string>(titleList);
        }

        /// <summary>
        /// These four properties return the per-mode dictionaries themselves, not copies, so
        /// entries added through them are visible to every later reader.
        /// </summary>
        public override Dictionary<WorkingMode, List<List<CartridgeIndex>>> ChannelToCartridgeListByMode
        {
            get { return _channelToCartridgeListByMode; }
        }

        public override Dictionary<WorkingMode, List<List<int>>> CartridgeToChannelsListByMode
        {
            get { return _cartridgeToChannelsListByMode; }
        }

        public override Dictionary<WorkingMode, List<string>> ChannelTitleListByMode
        {
            get { return _channelTitleListByMode; }
        }

        public override Dictionary<WorkingMode, List<string>> CartridgeTitleListByMode
        {
            get { return _cartridgeTitleListByMode; }
        }

        /// <summary>
        /// Index is cartridge, value is tag. Even cartridges 0, 2 through 10 take tags 0 to 5, and
        /// odd cartridges 1, 3 through 11 take tags 6 to 11. The load-cell parameter tables follow
        /// this order and the TMB alert list follows its inverse.
        /// </summary>
        private static readonly int[] _cartridgeToTagMapping =
        {
            0, 6, 1, 7, 2, 8, 3, 9, 4, 10, 5, 11
        };

        /// <summary>
        /// Gives each of the nineteen per-cartridge alert properties a new array of twelve entries,
        /// then copies in the first twelve entries of the matching CycloneErrorsAlerts table.
        /// Because these arrays are new, replacing an entry in one of these properties leaves the
        /// CycloneErrorsAlerts table unchanged.
        /// </summary>
        protected override void SetCartridgeAlerts()
        {
            // Twelve, taken from _cartridgeList, so resizing that list resizes every array below.
            var len = _cartridgeList.Length;

            CartridgeInvalid = new Error[len];
            CartridgeInvalidWarning = new Error[len];
            CartridgeMaterialUnlicensed = new Error[len];
            CartridgeMaterialUnlicensedWarning = new Error[len];
            CartridgeExpired = new Error[len];
            CartridgeExpiredWarning = new Error[len];
            CartridgeAlmostExpiredWarning = new Error[len];
            CartridgeMismatch = new Error[len];
            CartridgeMismatchWarning = new Error[len];
            CartridgeLevelConflict = new Error[len];
            CartridgeLevelConflictWarning = new Error[len];
            CartridgeLoadCellAccuracy = new Error[len];
            CartridgeLoadCellAccuracyWarning = new Error[len];
            CartridgeLoadCellDisconnected = new Error[len];
            CartridgeLoadCellDisconnectedWarning = new Error[len];
            CartridgeLcNotCalibrated = new Error[len];
            CartridgeLcNotCalibratedWarning = new Error[len];
            CartridgeDisabledDueToFillingTimeout = new Error[len];
            CartridgeDisabledDueToFillingTimeoutWarning = new Error[len];

            // Array.Copy throws ArgumentException if a source table holds fewer than len entries;
            // if it holds more, only the first len are copied.
            Array.Copy(CycloneErrorsAlerts.CartridgeInvalid, CartridgeInvalid, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeInvalidWarning, CartridgeInvalidWarning, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeMaterialUnlicensed, CartridgeMaterialUnlicensed, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeMaterialUnlicensedWarning, CartridgeMaterialUnlicensedWarning,
                len);
            Array.Copy(CycloneErrorsAlerts.CartridgeExpired, CartridgeExpired, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeExpiredWarning, CartridgeExpiredWarning, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeAlmostExpiredWarning, CartridgeAlmostExpiredWarning, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeMismatch, CartridgeMismatch, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeMismatchWarning, CartridgeMismatchWarning, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeLevelConflict, CartridgeLevelConflict, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeLevelConflictWarning, CartridgeLevelConflictWarning, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellAccuracy, CartridgeLoadCellAccuracy, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellAccuracyWarning, CartridgeLoadCellAccuracyWarning, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellDisconnected, CartridgeLoadCellDisconnected, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellDisconnectedWarning, CartridgeLoadCellDisconnectedWarning,
                len);
            Array.Copy(CycloneErrorsAlerts.CartridgeLcNotCalibrated, CartridgeLcNotCalibrated, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeLcNotCalibratedWarning, CartridgeLcNotCalibratedWarning, len);
            Array.Copy(CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeout, CartridgeDisabledDueToFillingTimeout,
                len);
            Array.Copy(CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutWarning,
                CartridgeDisabledDueToFillingTimeoutWarning,
                len);
        }
    }
}
