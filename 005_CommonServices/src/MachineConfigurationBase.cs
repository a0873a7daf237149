/*
 * Describes one machine model's configuration: some fixed values (print head Vpp, drop weight,
 * channel and waste counts), many abstract per-model values that subclasses supply, and
 * per-working-mode tables linking channels, cartridges and display titles. A subclass provides the
 * four mode dictionaries and fills them by calling SetCartridgesAndChannelsTitleListByMode and
 * SetCartridgeAndChannelsRelationListsByMode once for each mode. After that,
 * GetCartridgeListByMode and GetCartridgeToChannelsListByMode read from those dictionaries and
 * return null for any mode that was never registered. Wash-weight parameter lookups use a map the
 * subclass supplies; when the lookup fails, it logs an error and returns ParameterIDs.None instead
 * of throwing.
 */
using Common.Services.Errors;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Services;

public abstract class MachineConfigurationBase : IMachineConfiguration
{
    #region Fields

    /// <summary>
    /// Assigned once in the constructor and never read in this class; subclasses use it.
    /// </summary>
    protected readonly string _dataFolderPath;

    private Dictionary<ParameterIDs, (object normalModeValue,
            object pumpModeValue,
            object shortCartridgeModeValue,
            object tankModeValue)>
        _parametersDict = new();

    #endregion

    #region Properties

    public abstract int DefaultUpgradeCurrentMode { get; }

    public float DefaultPrintHeadVpp => 22.0f;

    public float DefaultDropWeight => 35.0f;

    public int MaxChannelsNum => 6;

    public abstract string MachineModel { get; }

    public int NumOfWastePumps => 4;

    public int NumOfWasteLoadCells => 1;

    public abstract bool MaterialDoorPresent { get; }

    public abstract bool CanCartridgeFeedMultiChannels { get; }

    /// <summary>
    /// These four counts have public setters and stay at 0 until something outside the constructor
    /// assigns them.
    /// </summary>
    public int NumberOfBays { get; set; }

    public int NumberOfHeads { get; set; }

    public int NumberOfChannels { get; set; }

    public int NumberOfNozzles { get; set; }

    public abstract MachineType MachineType { get; }

    /// <summary>
    /// Takes the directory part of fileToRun and, when GeoCalibrationMotionFile is not empty,
    /// appends that file name after a backslash. For example, "D:\jobs\run.txt" with a motion file
    /// "geo.mot" gives "D:\jobs\geo.mot". With the default empty motion file, it returns just
    /// "D:\jobs".
    /// </summary>
    public virtual string GetGeoCalibrationRunPrintJobFile(string fileToRun)
    {
        var fullPath = Path.GetDirectoryName(fileToRun);
        if (GeoCalibrationMotionFile != "")
            fullPath += "\\" + GeoCalibrationMotionFile;
        return fullPath;
    }

    public abstract string GetRunPrintJobFilePath();

    /// <summary>
    /// The empty default makes GetGeoCalibrationRunPrintJobFile return only a directory; subclasses
    /// override this to name a motion file.
    /// </summary>
    protected virtual string GeoCalibrationMotionFile => "";

    public abstract WasteLocation WasteLocation { get; }

    public abstract ParameterIDs GenericFeatureID { get; }

    public abstract int PhExpectedConnectionMask { get; }

    public abstract int DtbExpectedConnectionMask { get; }

    public abstract int TmbExpectedConnectionMask { get; }

    public abstract uint[] PhConnectionMaskAlertsCodes { get; }

    public abstract uint[] DtbConnectionMaskAlertsCodes { get; }
    public abstract uint[] TmbConnectionMaskAlertsCodes { get; }


    public abstract int MaxWasteLevelForBootAfterShutDown { get; }

    public virtual List<string> MaterialPumpNames => new List<string>();

    public abstract bool IsReuseCartridgesBetweenMrwIterations { get; }

    public CounterIDs[] SingleCounters => CountersData.SingleCounters;

    /// <summary>
    /// Concatenates the seven counter arrays in the order listed, with SingleCounters last, and
    /// builds a new array on every read. Every one of these arrays must be non-null, because the
    /// query enumerates each of them.
    /// </summary>
    public CounterIDs[] AllCountersList => (from counters in new[]
            {
                MaterialFilterWeightCounters, MaterialFiltersOnTimeCounters, WeightPrintedChannelsCounters,
                MaterialPhWeightChannelsCounters, MaterialPumpWorkTimeCounters, PrintingHeadOnTimeCounters,
                PrintingHeadPrintTimeCounters, SingleCounters
            }
            from counter in counters
            select counter)
        .ToArray();

    public abstract int HowMaskUpperBorder { get; }

    public abstract string FirmwareUpgradeFolderPathPrefix { get; }

    public abstract string SecondaryBoardJsonConstant { get; }

    /// <summary>
    /// IsDaughterBoardInstalled Flag True => Gemini4 and M4
    /// Flag False => M2 and M1
    /// </summary>
    public bool IsDaughterBoardInstalled { get; set; }

    /// <summary>
    /// Has no default value, so it is null until a caller assigns it.
    /// </summary>
    public List<IMonitorActuatorDefinition> MonitorsActuators { get; set; }

    public abstract int NumOfMaterialPumps { get; }

    public abstract int NumOfLoadCellCycles { get; }

    public abstract float[] ChannelResevoirVolumeRatioParam { get; }

    public abstract float[] MaterialRefillAlarmThresholdParam { get; }

    public abstract int[] MaterialToHeadMap { get; }

    public abstract CounterIDs[] MaterialFilterWeightCounters { get; }

    public abstract CounterIDs[] MaterialFiltersOnTimeCounters { get; }

    public abstract CounterIDs[] WeightPrintedChannelsCounters { get; }
    public abstract CounterIDs[] MaterialPhWeightChannelsCounters { get; }

    public abstract CounterIDs[] MaterialPumpWorkTimeCounters { get; }
    public abstract CounterIDs[] PrintingHeadOnTimeCounters { get; }
    public abstract CounterIDs[] PrintingHeadPrintTimeCounters { get; }

    public abstract bool[] ChannelsInUse { get; }

    public abstract bool[] HeadsInUse { get; }

    /// <summary>
    /// List of expected materials per each resevoir tag.
    /// </summary>
    public abstract ParameterIDs[] ExpectedMaterials { get; }

    /// <summary>
    /// List of Parameters used for calibrating Load Cell Slope
    /// </summary>
    public abstract ParameterIDs[] CartridgeLoadCellSlopeParameterIds { get; }

    /// <summary>
    /// List of Parameters used for calibrating Load Cell Offset
    /// </summary>
    public abstract ParameterIDs[] CartridgeLoadCellOffsetParameterIds { get; }

    public abstract CartridgeIndex[] CartridgeList { get; }

    public abstract int[] CartridgeToTagMapping { get; }

    /// <summary>
    /// The Error[] properties below have protected setters, so only subclasses can assign them; any
    /// array a subclass does not set stays null.
    /// </summary>
    protected abstract void SetCartridgeAlerts();

    public Error[] CartridgeInvalid { get; protected set; }
    public Error[] CartridgeInvalidWarning { get; protected set; }

    public Error[] CartridgeMaterialUnlicensed { get; protected set; }

    public Error[] CartridgeMaterialUnlicensedWarning { get; protected set; }

    public Error[] CartridgeExpired { get; protected set; }

    public Error[] CartridgeExpiredWarning { get; protected set; }

    public Error[] CartridgeAlmostExpiredWarning { get; protected set; }

    public Error[] CartridgeMismatch { get; protected set; }

    public Error[] CartridgeMismatchWarning { get; protected set; }

    public Error[] CartridgeLevelConflict { get; protected set; }
    public Error[] CartridgeLevelConflictWarning { get; protected set; }
    public Error[] CartridgeLoadCellAccuracy { get; protected set; }
    public Error[] CartridgeLoadCellAccuracyWarning { get; protected set; }
    public Error[] CartridgeLoadCellDisconnected { get; protected set; }
    public Error[] CartridgeLoadCellDisconnectedWarning { get; protected set; }
    public Error[] CartridgeLcNotCalibrated { get; protected set; }
    public Error[] CartridgeLcNotCalibratedWarning { get; protected set; }
    public Error[] CartridgeDisabledDueToFillingTimeout { get; protected set; }

    public Error[] CartridgeDisabledDueToFillingTimeoutWarning { get; protected set; }

    public Error[] CartridgeMissingChannelLevelAlert { get; protected set; }
    public Error[] CartridgeMissingChannelLevelAlertWarning { get; protected set; }
    public Error[] CartridgeLevelEmptyChannelLevelAlert { get; protected set; }

    public Error[] CartridgeLevelEmptyChannelLevelAlertWarning { get; protected set; }

    #endregion

    /// <summary>
    /// Only stores the path. The mode dictionaries and alert arrays are left for the subclass to
    /// fill.
    /// </summary>
    public MachineConfigurationBase(string dataFolderPath)
    {
        _dataFolderPath = dataFolderPath;
    }

    #region Methods

    /// <summary>
    /// Reads CartridgeList.Length and several abstract members, so the subclass must have
    /// CartridgeList set before this is called, or the call throws.
    /// </summary>
    public override string ToString()
    {
        return $"MachineConfiguration parameters: " +
               $"CartridgeListLength = {CartridgeList.Length}, " +
               $"NumHeads = {this.NumberOfHeads}, " +
               $"NumChannels = {NumberOfChannels}, " +
               $"NumNozzles = {NumberOfNozzles}, " +
               $"MachineModel = {MachineModel}, " +
               $"MaterialDoorPresent = {MaterialDoorPresent}, " +
               $"WasteLocation = {WasteLocation}, " +
               $"MachineType = {MachineType}";
    }

    #endregion

    /// <summary>
    /// Dictionary.Add throws if this mode is already present, so this method must run only once per
    /// mode. The subclass must already have created both dictionaries.
    /// </summary>
    protected void SetCartridgesAndChannelsTitleListByMode(WorkingMode mode)
    {
        ChannelTitleListByMode.Add(mode, GetChannelTitleListByMode(mode));
        CartridgeTitleListByMode.Add(mode, GetCartridgeTitleListByMode(mode));
    }

    /// <summary>
    /// BuildCartridgeListByMode runs twice here, once directly and once inside
    /// BuildCartridgeToChannelsListByMode, so the two stored tables are built from separate result
    /// lists.
    /// </summary>
    protected void SetCartridgeAndChannelsRelationListsByMode(WorkingMode mode)
    {
        ChannelToCartridgeListByMode.Add(mode, BuildCartridgeListByMode(mode));
        CartridgeToChannelsListByMode.Add(mode, BuildCartridgeToChannelsListByMode(mode));
    }

    /// <summary>
    /// Inverts the channel-to-cartridges table into a cartridge-to-channels table. For example,
    /// channel 0 → [0] and channel 1 → [0, 1] gives cartridge 0 → [0, 1] and cartridge 1 → [1].
    /// Each CartridgeIndex, cast to int, must lie between 0 and CartridgeList.Length − 1, or the
    /// indexing throws.
    /// </summary>
    protected List<List<int>> BuildCartridgeToChannelsListByMode(WorkingMode mode)
    {
        var cartridgeToChnnels = new List<List<int>>();

        // Creates one empty list per cartridge so that a cartridge no channel uses still has an
        // entry, an empty list.
        for (var cartridge = 0; cartridge < CartridgeList.Length; cartridge++)
        {
            cartridgeToChnnels.Add(new List<int>());
        }

        var cartridgeByChannel = BuildCartridgeListByMode(mode);
        for (var channel = 0; channel < cartridgeByChannel.Count; channel++)
        {
            cartridgeByChannel[channel].ForEach(cartridge =>
            {
                // Stops a channel from being added twice when it lists the same cartridge more
                // than once.
                if (!cartridgeToChnnels[(int)cartridge].Contains(channel))
                {
                    cartridgeToChnnels[(int)cartridge].Add(channel);
                }
            });
        }

        return cartridgeToChnnels;
    }

    protected abstract List<List<CartridgeIndex>> BuildCartridgeListByMode(WorkingMode mode);

    /// <summary>
    /// Returns the stored list itself, not a copy, so changes made by a caller affect the table.
    /// Returns null for a mode that was never registered.
    /// </summary>
    public List<List<CartridgeIndex>> GetCartridgeListByMode(WorkingMode mode)
    {
        if (ChannelToCartridgeListByMode.ContainsKey(mode))
        {
            return ChannelToCartridgeListByMode[mode];
        }

        return null;
    }

    public List<List<int>> GetCartridgeToChannelsListByMode(WorkingMode mode)
    {
        if (CartridgeToChannelsListByMode.ContainsKey(mode))
        {
            return CartridgeToChannelsListByMode[mode];
        }

        return null;
    }

    /// <summary>
    /// The subclass must return non-null instances, because the Set methods above call Add on them
    /// directly.
    /// </summary>
    public abstract Dictionary<WorkingMode, List<List<CartridgeIndex>>> ChannelToCartridgeListByMode { get; }

    public abstract Dictionary<WorkingMode, List<List<int>>> CartridgeToChannelsListByMode { get; }

    public abstract Dictionary<WorkingMode, List<string>> ChannelTitleListByMode { get; }
    public abstract Dictionary<WorkingMode, List<string>> CartridgeTitleListByMode { get; }

    /// <summary>
    /// Ignores mode and numbers the cartridges from one, using the count of titles so far. For
    /// example, three cartridges give "C1", "C2", "C3".
    /// </summary>
    public virtual List<string> GetCartridgeTitleListByMode(WorkingMode mode)
    {
        List<string> titleList = new List<string>();

        foreach (var cartridge in CartridgeList)
        {
            titleList.Add("C" + (titleList.Count + 1));
        }

        return titleList;
    }

    /// <summary>
    /// Each title is the first letter of the channel type's name plus a count of how many times
    /// that type has appeared so far. For example, a usage of [X, Y, X] gives the first letter of X
    /// plus "1", the first letter of Y plus "1", and the first letter of X plus "2".
    /// </summary>
    public virtual List<string> GetChannelTitleListByMode(WorkingMode mode)
    {
        List<string> titleList = new List<string>();

        // A dictionary to keep the number of channels for each channel type in the current mode. 
        Dictionary<ChannelType, int> nameLabel = new Dictionary<ChannelType, int>();

        // Get the usage of the channels relevant for the current mode.
        var channelUsage = GetChannelUsageByMode(mode);

        int currentValue;
        // build the titles by the types of channels. Each channel will be labeled with the main color, followed by the number of repetitions of that channel.
        foreach (var chType in channelUsage)
        {
            // Starts each type at 1 and increments it on every repeat, so the numbering counts
            // channels of that type in order.
            if (nameLabel.TryGetValue(chType, out currentValue))
                nameLabel[chType] = ++currentValue;
            else
                nameLabel[chType] = 1;

            titleList.Add($"{chType.ToString().Substring(0, 1)}{nameLabel[chType]}");
        }

        return titleList;
    }

    public abstract List<ChannelType> GetChannelUsageByMode(WorkingMode mode);

    public abstract List<List<CartridgeIndex>> AllCartridgesPerChannelList { get; }

    /// <summary>
    /// Looks up the wash parameter by the (channel, cartridge) pair. If the map is null or the pair
    /// is missing, it logs an error and returns ParameterIDs.None, so callers must check for None
    /// rather than catch an exception.
    /// </summary>
    public ParameterIDs GetMaterialWeightMgNeededToWashAfterMrwParamId(int channel, CartridgeIndex cartridgeIndex)
    {
        if (MaterialWeightToWashParamIdsMap == null)
        {
            Logger.Log(LogLevel.Error, "'materialWeightToWashParamIdsMap' is null");
            return ParameterIDs.None;
        }
        else if (!MaterialWeightToWashParamIdsMap.ContainsKey((channel, cartridgeIndex)))
        {
            Logger.Log(LogLevel.Error,
                $"Cannot find [channel: {channel}, cartridge: {cartridgeIndex}] in 'materialWeightToWashParamIdsMap'");
            return ParameterIDs.None;
        }

        return MaterialWeightToWashParamIdsMap[(channel, cartridgeIndex)];
    }

    /// <summary>
    /// Supplied by the subclass; it may be null, and GetMaterialWeightMgNeededToWashAfterMrwParamId
    /// handles that case.
    /// </summary>
    protected abstract IDictionary<(int channel, CartridgeIndex cartridgeIndex), ParameterIDs>
        MaterialWeightToWashParamIdsMap { get; }
}
