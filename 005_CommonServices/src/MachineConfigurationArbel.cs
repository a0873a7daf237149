/*
 * Supplies the fixed hardware layout of the J350 (Arbel) machine to the shared
 * MachineConfigurationBase: four channels, each fed by exactly one cartridge, plus per-channel
 * counter, parameter and alert tables. The constructor first fills the cartridge-per-channel list,
 * then runs the base relation helper and then the base title helper once for each of thirteen
 * working modes, and fills the per-cartridge alert arrays last. Mode-dependent answers come from
 * GetChannelUsageByMode and BuildCartridgeListByMode, and GetCartridgeTitleListByMode combines the
 * two into labels such as "M1" or "S1". Most other members are overrides that return a constant or
 * the same array object on every call.
 */
using Common.Services.Errors;
using Jaldetia.Common.Utilities.Logging;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Common.Services
{
    /// <summary>
    /// Every answer here is fixed by the code except the data folder path, which is only passed on
    /// to the base constructor.
    /// </summary>
    public class MachineConfigurationArbel : MachineConfigurationBase
    {
        /// <summary>
        /// Serves both as MachineModel and as the folder name returned by GetRunPrintJobFilePath.
        /// </summary>
        private const string ARBEL_MACHINE_MODEL = "J350";
        /// <summary>
        /// Stays null until SetAllCartridgesPerChannelList runs in the constructor body, so
        /// AllCartridgesPerChannelList returns null before that point.
        /// </summary>
        private List<List<CartridgeIndex>> _allCartridgesPerChannelList;
        /// <summary>
        /// These four per-mode dictionaries are created by field initializers, which C# runs before
        /// the base constructor. The base helpers called from the constructor fill them, and they
        /// are exposed unchanged through the matching properties further down.
        /// </summary>
        private readonly Dictionary<WorkingMode, List<List<CartridgeIndex>>> _channelToCartridgeListByMode = new Dictionary<WorkingMode, List<List<CartridgeIndex>>>();
        private readonly Dictionary<WorkingMode, List<List<int>>> _cartridgeToChannelsListByMode = new Dictionary<WorkingMode, List<List<int>>>();
        private readonly Dictionary<WorkingMode, List<string>> _channelTitleListByMode = new Dictionary<WorkingMode, List<string>>();
        private readonly Dictionary<WorkingMode, List<string>> _cartridgeTitleListByMode = new Dictionary<WorkingMode, List<string>>();
        /// <summary>
        /// Its Length of four sizes the title array in GetCartridgeTitleListByMode and every alert
        /// array built in SetCartridgeAlerts.
        /// </summary>
        private readonly CartridgeIndex[] _cartridgeList = new CartridgeIndex[]
        {
            CartridgeIndex.CartridgeIndex0,
            CartridgeIndex.CartridgeIndex1,
            CartridgeIndex.CartridgeIndex2,
            CartridgeIndex.CartridgeIndex3,
        };
        /// <summary>
        /// The eight entries sit against the eight bits of PhExpectedConnectionMask (0b00111100).
        /// Only the entries at positions 2 to 5, the bits set in that mask, hold codes other than
        /// None: 2 and 3 use PrintheadDataCorrupted[1], and 4 and 5 use PrintheadDataCorrupted[2].
        /// </summary>
        private readonly uint[] _phConnectionMaskAlertsCodesList = new uint[]
        {
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[1].Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[1].Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[2].Code,
            CycloneErrorsAlerts.PrintheadDataCorrupted[2].Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
        };
        /// <summary>
        /// The positions set in DtbExpectedConnectionMask (0b00011111, bits 0 to 4) hold the four
        /// per-cartridge load cell disconnect codes followed by the waste load cell code; positions
        /// 5 to 7 hold None.
        /// </summary>
        private readonly uint[] _dtbConnectionMaskAlertsCodesList = new uint[]
        {
            CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[0].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[1].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[2].Code,
            CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[3].Code,
            CycloneErrorsAlerts.WasteLoadCellDisconnectedError.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
        };
        /// <summary>
        /// Sixteen None entries, while TmbExpectedConnectionMask is zero, so every position carries
        /// the None code.
        /// </summary>
        private readonly uint[] _tmbConnectionMaskAlertsCodesList = new uint[]
        {
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
            CycloneErrorsAlerts.None.Code,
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
        /// Each key pairs a position with the cartridge of the same number, (0, Cartridge0) up to
        /// (3, Cartridge3), which matches the one-cartridge-per-channel layout. A lookup with
        /// mismatched numbers finds no entry.
        /// </summary>
        protected readonly IDictionary<(int index, CartridgeIndex cartridgeIndex), ParameterIDs> _materialWeightToWashParamIdsMap = new Dictionary<(int index, CartridgeIndex cartridgeIndex), ParameterIDs>()
        {
            {(0, CartridgeIndex.CartridgeIndex0), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw0},
            {(1, CartridgeIndex.CartridgeIndex1), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw1},
            {(2, CartridgeIndex.CartridgeIndex2), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw2},
            {(3, CartridgeIndex.CartridgeIndex3), ParameterIDs.MaterialWeightMgNeededToWashAfterMrw3},
        };

        /// <summary>
        /// The order matters within this class: field initializers and the base constructor run
        /// first, then the cartridge list, the per-mode relation lists, the per-mode titles, and
        /// finally the alert arrays.
        /// </summary>
        public MachineConfigurationArbel(string dataFolderPath) : base(dataFolderPath)
        {
            SetAllCartridgesPerChannelList();
            // Thirteen modes are prepared here. Draft, SuperHighSpeed, SuperHighSpeed_Dental and
            // Standard_SuperHighSpeed are not among them, and BuildCartridgeListByMode has no
            // layout for those four modes.
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.LongPrint);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.LongPrint_WaterSolubleSupport);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.LongPrint_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighMix);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighMix_WaterSolubleSupport);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighMix_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighSpeed);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighSpeed_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.HighSpeed_WaterSolubleSupport);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_Dental);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_WaterSolubleSupport);
            SetCartridgeAndChannelsRelationListsByMode(WorkingMode.Standard_HighSpeed);

            // This second pass covers the same thirteen modes as the relation pass above and runs
            // after it.
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.LongPrint);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.LongPrint_WaterSolubleSupport);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.LongPrint_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighMix);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighMix_WaterSolubleSupport);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighMix_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighSpeed);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighSpeed_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.HighSpeed_WaterSolubleSupport);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_Dental);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_WaterSolubleSupport);
            SetCartridgesAndChannelsTitleListByMode(WorkingMode.Standard_HighSpeed);

            // Runs after the title pass. It replaces the alert arrays with four-entry arrays built
            // for this machine.
            SetCartridgeAlerts();
        }

        /// <summary>
        /// Every mode gets the same four channel titles, because the mode argument is ignored; a
        /// new list is built on each call.
        /// </summary>
        public override List<string> GetChannelTitleListByMode(WorkingMode mode)
        {
            return new List<string>() { "M1", "M2", "M3", "S" };
        }

        /// <summary>
        /// Returns one ChannelType per channel, in channel order, and always four entries except
        /// for SuperHighSpeed_Dental. The result drives the labels built in
        /// GetCartridgeTitleListByMode.
        /// </summary>
        public override List<ChannelType> GetChannelUsageByMode(WorkingMode mode)
        {
            switch (mode)
            {
                // In the LongPrint modes the third channel is Material instead of Model, so the
                // layout is Model, Model, Material, Support.
                case WorkingMode.LongPrint:
                case WorkingMode.LongPrint_WaterSolubleSupport:
                case WorkingMode.LongPrint_Dental:
                    return new List<ChannelType>() { ChannelType.Model, ChannelType.Model, ChannelType.Material, ChannelType.Support };

                // In the HighSpeed modes the third channel switches to Support, which gives two
                // support channels, labelled S1 and S2 by GetCartridgeTitleListByMode.
                case WorkingMode.HighSpeed_Dental:
                case WorkingMode.HighSpeed:
                case WorkingMode.HighSpeed_WaterSolubleSupport:
                    return new List<ChannelType>() { ChannelType.Model, ChannelType.Model, ChannelType.Support, ChannelType.Support };

                // This mode only logs a critical message and returns an empty list. A caller
                // looping over channels then does no work, and GetCartridgeTitleListByMode returns
                // four null titles for it.
                case WorkingMode.SuperHighSpeed_Dental:
                    Logger.Log(LogLevel.Critical, $"{WorkingMode.SuperHighSpeed_Dental} print mode is not supported in Arbel");
                    return new List<ChannelType>();

                // The listed modes and any unlisted value all get three model channels and one
                // support channel.
                case WorkingMode.HighMix:
                case WorkingMode.Draft:
                case WorkingMode.Standard:
                case WorkingMode.HighMix_WaterSolubleSupport:
                case WorkingMode.Standard_WaterSolubleSupport:
                case WorkingMode.HighMix_Dental:
                case WorkingMode.Standard_Dental:
                case WorkingMode.Standard_HighSpeed:
                case WorkingMode.Standard_SuperHighSpeed:
                case WorkingMode.SuperHighSpeed:
                default:
                    return new List<ChannelType>() { ChannelType.Model, ChannelType.Model, ChannelType.Model, ChannelType.Support };
            }
        }

        /// <summary>
        /// Every mode it knows gets the same layout: channel N is fed only by cartridge N, and a
        /// new list is built on each call.
        /// </summary>
        protected override List<List<CartridgeIndex>> BuildCartridgeListByMode(WorkingMode mode)
        {
            switch (mode)
            {
                case WorkingMode.HighMix:
                case WorkingMode.LongPrint:
                case WorkingMode.Standard:
                case WorkingMode.HighMix_WaterSolubleSupport:
                case WorkingMode.LongPrint_WaterSolubleSupport:
                case WorkingMode.Standard_WaterSolubleSupport:

                // Dental
                case WorkingMode.HighMix_Dental:
                case WorkingMode.LongPrint_Dental:
                case WorkingMode.Standard_Dental:
                case WorkingMode.HighSpeed_Dental:
                case WorkingMode.Standard_HighSpeed:

                case WorkingMode.HighSpeed:
                case WorkingMode.HighSpeed_WaterSolubleSupport:
                    {
                        return new List<List<CartridgeIndex>>
                        {
                            new List<CartridgeIndex>() { CartridgeIndex.CartridgeIndex0 },
                            new List<CartridgeIndex>() { CartridgeIndex.CartridgeIndex1 },
                            new List<CartridgeIndex>() { CartridgeIndex.CartridgeIndex2 },
                            new List<CartridgeIndex>() { CartridgeIndex.CartridgeIndex3}
                        };
                    }

                // Modes not listed, such as Draft or the SuperHighSpeed variants, get null instead
                // of a layout.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds one label per cartridge by walking the channels in order and giving each
        /// channel's label to the cartridges that feed it. For the default usage (Model, Model,
        /// Model, Support) the result is M1, M2, M3, S1; for HighSpeed (Model, Model, Support,
        /// Support) it is M1, M2, S1, S2.
        /// </summary>
        public override List<string> GetCartridgeTitleListByMode(WorkingMode mode)
        {
            var channelUsages = GetChannelUsageByMode(mode);
            var cartridgeIdxPerChannel = BuildCartridgeListByMode(mode);
            // There is one slot per cartridge, so a cartridge that no channel lists keeps a null
            // title.
            var titles = new string[_cartridgeList.Length];
            // Holds the index of the channel just before the first support channel. Support labels
            // count from it, so the first support channel is S1 wherever it sits.
            var m2Idx = -1;
            for (var channelIdx = 0; channelIdx < channelUsages.Count; ++channelIdx)
            {
                // For HighSpeed the first support channel is 2, so m2Idx becomes 1 and channels 2
                // and 3 get S1 and S2. The -1 check keeps later support channels from moving the
                // base.
                if ((channelUsages[channelIdx] & ChannelType.Support) != 0 && m2Idx == -1)
                {
                    m2Idx = channelIdx - 1;
                }
                for (var cartridgeIdx = 0; cartridgeIdx < cartridgeIdxPerChannel[channelIdx].Count; ++cartridgeIdx)
                {
                    var title = new StringBuilder(16);
                    // This is true when the usage has any flag other than Support, so Model and
                    // Material channels get an M label numbered from 1 by channel position.
                    if ((channelUsages[channelIdx] | ChannelType.Support) != ChannelType.Support)
                    {
                        title.Append($"M{channelIdx + 1}");
                    }
                    // A slash appears only when a usage carries both the Support flag and some
                    // other flag, which gives labels such as M2/S1.
                    if ((channelUsages[channelIdx] & ChannelType.Support) != 0 && (channelUsages[channelIdx] | ChannelType.Support) != ChannelType.Support)
                    {
                        title.Append("/");
                    }
                    if ((channelUsages[channelIdx] & ChannelType.Support) != 0)
                    {
                        // The number comes from the channel's distance from m2Idx. With Model,
                        // Model, Model, Support, m2Idx is 2 and channel 3 gets S1.
                        title.Append($"S{channelIdx - m2Idx}");
                    }
                    // The slot is chosen by the cartridge's enum value, not by the channel, so the
                    // result is ordered by cartridge.
                    titles[(int)cartridgeIdxPerChannel[channelIdx][cartridgeIdx]] = title.ToString();
                }
            }
            return new List<string>(titles);
        }

        /// <summary>
        /// Creates the same one-cartridge-per-channel layout as BuildCartridgeListByMode, as its
        /// own list instance, once per object.
        /// </summary>
        private void SetAllCartridgesPerChannelList()
        {
            _allCartridgesPerChannelList = new List<List<CartridgeIndex>>
            {
                new List<CartridgeIndex>() { CartridgeIndex.CartridgeIndex0 },
                new List<CartridgeIndex>() { CartridgeIndex.CartridgeIndex1 },
                new List<CartridgeIndex>() { CartridgeIndex.CartridgeIndex2 },
                new List<CartridgeIndex>() { CartridgeIndex.CartridgeIndex3 },
            };
        }

        /// <summary>
        /// There are six entries, two more than the four channels, and the array is returned as-is
        /// by MaterialToHeadMap.
        /// </summary>
        private static readonly int[] _materialToHeadMap = new int[] { 0, 0, 2, 3, 4, 1 };

        private static readonly int[] _cartridgeToTagMapping = new int[] { 0, 1, 2, 3 };

        /// <summary>
        /// There are six flags, with positions 0 and 1 false and positions 2 to 5 true.
        /// ChannelsInUse returns this same array.
        /// </summary>
        private static readonly bool[] _channelsInUse = new bool[] { false, false, true, true, true, true };

        /// <summary>
        /// There are three head flags, with only the first one false. Exactly two are true, which
        /// is also the number of entries in each printing head counter array.
        /// </summary>
        private static readonly bool[] _headsInUse = new bool[] { false, true, true };

        /// <summary>
        /// Each of these two float tables holds four per-channel values and is returned directly by
        /// its property.
        /// </summary>
        private static readonly float[] _channelResevoirVolumeRatioParam = new float[] { 1.19f, 1.15f, 1.00f, 1.03f };

        private static readonly float[] _materialRefillAlarmThresholdParam = new float[] { 7.9f, 7.22f, 4.49f, 5.346f };

        /// <summary>
        /// There is one expected-material parameter for each of the four channels, in channel
        /// order.
        /// </summary>
        private static readonly ParameterIDs[] _expectedMaterials = new ParameterIDs[] {
            ParameterIDs.ExpectedMaterialCh0, ParameterIDs.ExpectedMaterialCh1,
            ParameterIDs.ExpectedMaterialCh2, ParameterIDs.ExpectedMaterialCh3,
        };

        /// <summary>
        /// The slope and offset parameter IDs are both indexed by cartridge position 0 to 3 and are
        /// kept in the same order.
        /// </summary>
        private static readonly ParameterIDs[] _cartridgeLoadCellSlopeParameterIds = new[]
        {
            ParameterIDs.CartridgeLoadCellSlope0,
            ParameterIDs.CartridgeLoadCellSlope1,
            ParameterIDs.CartridgeLoadCellSlope2,
            ParameterIDs.CartridgeLoadCellSlope3,
        };

        private static readonly ParameterIDs[] _cartridgeLoadCellOffsetParameterIds = new[]
        {
            ParameterIDs.CartridgeLoadCellOffset0,
            ParameterIDs.CartridgeLoadCellOffset1,
            ParameterIDs.CartridgeLoadCellOffset2,
            ParameterIDs.CartridgeLoadCellOffset3,
        };

        /// <summary>
        /// Each counter array from here down has four entries in channel or cartridge order, and
        /// its property returns the shared static instance.
        /// </summary>
        private static readonly CounterIDs[] _materialFilterWeightCounters = new[]
        {
            CounterIDs.MaterialFilterWeightUpperBayChannel0,
            CounterIDs.MaterialFilterWeightUpperBayChannel1,
            CounterIDs.MaterialFilterWeightUpperBayChannel2,
            CounterIDs.MaterialFilterWeightUpperBayChannel3,
        };
        public override CounterIDs[] MaterialFilterWeightCounters => _materialFilterWeightCounters;

        private static readonly CounterIDs[] _materialFilterOnTimeCounters = new[]
        {
            CounterIDs.MaterialFilterOnTimeUpperBayChannel0,
            CounterIDs.MaterialFilterOnTimeUpperBayChannel1,
            CounterIDs.MaterialFilterOnTimeUpperBayChannel2,
            CounterIDs.MaterialFilterOnTimeUpperBayChannel3,
        };
        public override CounterIDs[] MaterialFiltersOnTimeCounters => _materialFilterOnTimeCounters;

        private static readonly CounterIDs[] _weightPrintedChannelsCounters = new[]
        {
            CounterIDs.WeightPrintedChannel0,
            CounterIDs.WeightPrintedChannel1,
            CounterIDs.WeightPrintedChannel2,
            CounterIDs.WeightPrintedChannel3,
        };
        public override CounterIDs[] WeightPrintedChannelsCounters => _weightPrintedChannelsCounters;

        private static readonly CounterIDs[] _materialPhWeightChannelsCounters = new[]
        {
            CounterIDs.MaterialPhWeightChannel0,
            CounterIDs.MaterialPhWeightChannel1,
            CounterIDs.MaterialPhWeightChannel2,
            CounterIDs.MaterialPhWeightChannel3,
        };
        public override CounterIDs[] MaterialPhWeightChannelsCounters => _materialPhWeightChannelsCounters;

        private static readonly CounterIDs[] _materialPumpWorkTimeCounters = new[]
        {
            CounterIDs.MaterialPumpWorkTimeCartridge0,
            CounterIDs.MaterialPumpWorkTimeCartridge1,
            CounterIDs.MaterialPumpWorkTimeCartridge2,
            CounterIDs.MaterialPumpWorkTimeCartridge3,
        };
        public override CounterIDs[] MaterialPumpWorkTimeCounters => _materialPumpWorkTimeCounters;

        /// <summary>
        /// The printing head counters have only two entries, unlike the four-entry per-channel
        /// counters above.
        /// </summary>
        private static readonly CounterIDs[] _printingHeadOnTimeCounters = new[]
        {
            CounterIDs.PrintingHeadOnTime0,
            CounterIDs.PrintingHeadOnTime1,
        };
        public override CounterIDs[] PrintingHeadOnTimeCounters => _printingHeadOnTimeCounters;
        private static readonly CounterIDs[] _printingHeadPrintTimeCounters = new[]
        {
            CounterIDs.PrintingHeadPrintTime0,
            CounterIDs.PrintingHeadPrintTime1,
        };
        public override CounterIDs[] PrintingHeadPrintTimeCounters => _printingHeadPrintTimeCounters;

        /// <summary>
        /// The base property names the first tuple element channel while the field names it index.
        /// C# tuple element names do not change the type or key equality, so lookups by (channel,
        /// cartridge) find these entries.
        /// </summary>
        protected override IDictionary<(int channel, CartridgeIndex cartridgeIndex), ParameterIDs> MaterialWeightToWashParamIdsMap => _materialWeightToWashParamIdsMap;
        
        protected override string GeoCalibrationMotionFile => "MotionPlanArbel.json";

        public override int DefaultUpgradeCurrentMode => 2;
        public override List<List<CartridgeIndex>> AllCartridgesPerChannelList => _allCartridgesPerChannelList;
        public override int[] MaterialToHeadMap => _materialToHeadMap;
        public override bool[] ChannelsInUse => _channelsInUse;
        public override bool[] HeadsInUse => _headsInUse;
        public override float[] ChannelResevoirVolumeRatioParam => _channelResevoirVolumeRatioParam;
        public override float[] MaterialRefillAlarmThresholdParam => _materialRefillAlarmThresholdParam;
        public override ParameterIDs[] ExpectedMaterials => _expectedMaterials;
        public override Dictionary<WorkingMode, List<List<CartridgeIndex>>> ChannelToCartridgeListByMode => _channelToCartridgeListByMode; 
        public override Dictionary<WorkingMode, List<List<int>>> CartridgeToChannelsListByMode => _cartridgeToChannelsListByMode; 
        public override Dictionary<WorkingMode, List<string>> ChannelTitleListByMode => _channelTitleListByMode;
        public override Dictionary<WorkingMode, List<string>> CartridgeTitleListByMode => _cartridgeTitleListByMode;
        public override bool MaterialDoorPresent => false;
        /// <summary>
        /// This agrees with the layouts above, where every channel lists exactly one cartridge.
        /// </summary>
        public override bool CanCartridgeFeedMultiChannels => false;
        public override string MachineModel => ARBEL_MACHINE_MODEL;
        public override MachineType MachineType => MachineType.Arbel;
        public override bool IsReuseCartridgesBetweenMrwIterations => false;
        public override int HowMaskUpperBorder => 8;
        /// <summary>
        /// There are four pumps, the same as the four per-cartridge pump work time counters.
        /// </summary>
        public override int NumOfMaterialPumps => 4;
        public override int NumOfLoadCellCycles => 1;
        public override WasteLocation WasteLocation => WasteLocation.CenterOfMaterialCabinet;
        public override string FirmwareUpgradeFolderPathPrefix => $"Arbel.";
        public override string SecondaryBoardJsonConstant => $"dtb";
        /// <summary>
        /// Bits 2 to 5 are set, which are the same positions that hold non-None codes in
        /// _phConnectionMaskAlertsCodesList.
        /// </summary>
        public override int PhExpectedConnectionMask => 0b00111100;
        public override int DtbExpectedConnectionMask => 0b00011111;
        /// <summary>
        /// No TMB connection is expected, since every bit of this mask is clear.
        /// </summary>
        public override int TmbExpectedConnectionMask => 0b00000000;
        public override uint[] PhConnectionMaskAlertsCodes => _phConnectionMaskAlertsCodesList;
        public override uint[] DtbConnectionMaskAlertsCodes => _dtbConnectionMaskAlertsCodesList;
        public override uint[] TmbConnectionMaskAlertsCodes => _tmbConnectionMaskAlertsCodesList;
        /// <summary>
        /// Returns the instance array itself, so all readers see the same four cartridge entries.
        /// </summary>
        public override CartridgeIndex[] CartridgeList => _cartridgeList;
        public override int[] CartridgeToTagMapping => _cartridgeToTagMapping;
        /// <summary>
        /// Generic feature ID per Cyclone (Printer)
        /// </summary>
        public override ParameterIDs GenericFeatureID => ParameterIDs.J35GenericFeature;
        public override ParameterIDs[] CartridgeLoadCellSlopeParameterIds => _cartridgeLoadCellSlopeParameterIds;
        public override ParameterIDs[] CartridgeLoadCellOffsetParameterIds => _cartridgeLoadCellOffsetParameterIds;
        public override int MaxWasteLevelForBootAfterShutDown => 50;

        /// <summary>
        /// Builds a path from the platform separator and the model string, for example "/J350" on
        /// Unix or "\J350" on Windows.
        /// </summary>
        public override string GetRunPrintJobFilePath()
        {
            return Path.DirectorySeparatorChar.ToString() + ARBEL_MACHINE_MODEL;
        }

        /// <summary>
        /// Fills each of the 23 per-cartridge alert arrays in two steps. Positions 0 to 2 are
        /// copied from the start of the shared Bayless source arrays, and position 3 is then set
        /// from one chosen source element.
        /// </summary>
        protected override void SetCartridgeAlerts()
        {
            // All four values come from the four-entry cartridge list: the arrays get length 4,
            // the copy length and the last slot are both 3.
            int ids = _cartridgeList.Length;
            int arrayStartingIdx = _cartridgeList.Length - 1;
            int index = _cartridgeList.Length - 1;
            // The one index comes from the length of CartridgeInvalidBayless and is used for every
            // source array. For example, if that array has 5 entries the last slot takes element
            // 3, and with 6 entries it takes element 4 instead.
            int baylessAlertIdx = CycloneErrorsAlerts.CartridgeInvalidBayless.Length - 2;

            // Each array is newly allocated here, so the base's previous arrays are replaced
            // instead of being changed in place.
            CartridgeInvalid = new Error[ids];
            CartridgeInvalidWarning = new Error[ids];
            CartridgeMaterialUnlicensed = new Error[ids];
            CartridgeMaterialUnlicensedWarning = new Error[ids];
            CartridgeExpired = new Error[ids];
            CartridgeExpiredWarning = new Error[ids];
            CartridgeAlmostExpiredWarning = new Error[ids];
            CartridgeMismatch = new Error[ids];
            CartridgeMismatchWarning = new Error[ids];
            CartridgeLevelConflict = new Error[ids];
            CartridgeLevelConflictWarning = new Error[ids];
            CartridgeLoadCellAccuracy = new Error[ids];
            CartridgeLoadCellAccuracyWarning = new Error[ids];
            CartridgeLoadCellDisconnected = new Error[ids];
            CartridgeLoadCellDisconnectedWarning = new Error[ids];
            CartridgeLcNotCalibrated = new Error[ids];
            CartridgeLcNotCalibratedWarning = new Error[ids];
            CartridgeDisabledDueToFillingTimeout = new Error[ids];
            CartridgeDisabledDueToFillingTimeoutWarning = new Error[ids];
            CartridgeMissingChannelLevelAlert = new Error[ids];
            CartridgeMissingChannelLevelAlertWarning = new Error[ids];
            CartridgeLevelEmptyChannelLevelAlert = new Error[ids];
            CartridgeLevelEmptyChannelLevelAlertWarning = new Error[ids];

            // Set all 3
            System.Array.Copy(CycloneErrorsAlerts.CartridgeInvalidBayless, CartridgeInvalid, arrayStartingIdx);
            // Array.Copy with a length copies from index 0 of both arrays. Each source must
            // therefore hold at least three elements, or the call throws ArgumentException.
            System.Array.Copy(CycloneErrorsAlerts.CartridgeInvalidBaylessWarning, CartridgeInvalidWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeMaterialUnlicensedBayless, CartridgeMaterialUnlicensed, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeMaterialUnlicensedBaylessWarning, CartridgeMaterialUnlicensedWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeExpiredBayless, CartridgeExpired, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeExpiredBaylessWarning, CartridgeExpiredWarning, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeAlmostExpiredBaylessWarning, CartridgeAlmostExpiredWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeMismatchBayless, CartridgeMismatch, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeMismatchBaylessWarning, CartridgeMismatchWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeLevelConflictBayless, CartridgeLevelConflict, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeLevelConflictBaylessWarning, CartridgeLevelConflictWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellAccuracyBayless, CartridgeLoadCellAccuracy, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellAccuracyBaylessWarning, CartridgeLoadCellAccuracyWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless, CartridgeLoadCellDisconnected, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBaylessWarning, CartridgeLoadCellDisconnectedWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeLcNotCalibratedBayless, CartridgeLcNotCalibrated, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeLcNotCalibratedBaylessWarning, CartridgeLcNotCalibratedWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutBayless, CartridgeDisabledDueToFillingTimeout, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutBaylessWarning, CartridgeDisabledDueToFillingTimeoutWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeMissingChannelLevelAlert, CartridgeMissingChannelLevelAlert, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeMissingWarningChannelLevelAlert, CartridgeMissingChannelLevelAlertWarning, arrayStartingIdx);

            System.Array.Copy(CycloneErrorsAlerts.CartridgeLevelEmptyChannelLevelAlert, CartridgeLevelEmptyChannelLevelAlert, arrayStartingIdx);
            System.Array.Copy(CycloneErrorsAlerts.CartridgeLevelEmptyWarningChannelLevelAlert, CartridgeLevelEmptyChannelLevelAlertWarning, arrayStartingIdx);

            // The last cartridge slot is set apart from the copied range. Every source array must
            // be longer than baylessAlertIdx, or these lines throw IndexOutOfRangeException.
            CartridgeInvalid[index] = CycloneErrorsAlerts.CartridgeInvalidBayless[baylessAlertIdx];
            CartridgeInvalidWarning[index] = CycloneErrorsAlerts.CartridgeInvalidBaylessWarning[baylessAlertIdx];

            CartridgeMaterialUnlicensed[index] = CycloneErrorsAlerts.CartridgeMaterialUnlicensedBayless[baylessAlertIdx];
            CartridgeMaterialUnlicensedWarning[index] = CycloneErrorsAlerts.CartridgeMaterialUnlicensedBaylessWarning[baylessAlertIdx];

            CartridgeExpired[index] = CycloneErrorsAlerts.CartridgeExpiredBayless[baylessAlertIdx];
            CartridgeExpiredWarning[index] = CycloneErrorsAlerts.CartridgeExpiredBaylessWarning[baylessAlertIdx];
            CartridgeAlmostExpiredWarning[index] = CycloneErrorsAlerts.CartridgeAlmostExpiredBaylessWarning[baylessAlertIdx];

            CartridgeMismatch[index] = CycloneErrorsAlerts.CartridgeMismatchBayless[baylessAlertIdx];
            CartridgeMismatchWarning[index] = CycloneErrorsAlerts.CartridgeMismatchBaylessWarning[baylessAlertIdx];

            CartridgeLevelConflict[index] = CycloneErrorsAlerts.CartridgeLevelConflictBayless[baylessAlertIdx];
            CartridgeLevelConflictWarning[index] = CycloneErrorsAlerts.CartridgeLevelConflictBaylessWarning[baylessAlertIdx];

            CartridgeLoadCellAccuracy[index] = CycloneErrorsAlerts.CartridgeLoadCellAccuracyBayless[baylessAlertIdx];
            CartridgeLoadCellAccuracyWarning[index] = CycloneErrorsAlerts.CartridgeLoadCellAccuracyBaylessWarning[baylessAlertIdx];

            CartridgeLoadCellDisconnected[index] = CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBayless[baylessAlertIdx];
            CartridgeLoadCellDisconnectedWarning[index] = CycloneErrorsAlerts.CartridgeLoadCellDisconnectedBaylessWarning[baylessAlertIdx];

            CartridgeLcNotCalibrated[index] = CycloneErrorsAlerts.CartridgeLcNotCalibratedBayless[baylessAlertIdx];
            CartridgeLcNotCalibratedWarning[index] = CycloneErrorsAlerts.CartridgeLcNotCalibratedBaylessWarning[baylessAlertIdx];

            CartridgeDisabledDueToFillingTimeout[index] = CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutBayless[baylessAlertIdx];
            CartridgeDisabledDueToFillingTimeoutWarning[index] = CycloneErrorsAlerts.CartridgeDisabledDueToFillingTimeoutBaylessWarning[baylessAlertIdx];

            CartridgeMissingChannelLevelAlert[index] = CycloneErrorsAlerts.CartridgeMissingChannelLevelAlert[baylessAlertIdx];
            CartridgeMissingChannelLevelAlertWarning[index] = CycloneErrorsAlerts.CartridgeMissingWarningChannelLevelAlert[baylessAlertIdx];

            CartridgeLevelEmptyChannelLevelAlert[index] = CycloneErrorsAlerts.CartridgeLevelEmptyChannelLevelAlert[baylessAlertIdx];
            CartridgeLevelEmptyChannelLevelAlertWarning[index] = CycloneErrorsAlerts.CartridgeLevelEmptyWarningChannelLevelAlert[baylessAlertIdx];
        }
    }
}
