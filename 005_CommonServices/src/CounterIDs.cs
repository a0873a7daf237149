/*
 * Numbers each counter with a fixed ID in the 3900000 range, with None (-1) for no counter;
 * members are not listed in value order and the numbers are not contiguous, so any lookup has to
 * go by value rather than by position in the enum. Channel, cartridge and head counters of one
 * kind take consecutive IDs, so the ID for index n equals the index-0 member plus n.
 */
namespace Common.Services
{
    /// <summary>
    /// Enum that lists all the counter IDs - To be expanded as we add more counters
    /// </summary>
    public enum CounterIDs
    {
        /// <summary>
        /// -1 lies outside the counter range, so it can mark an unset counter; default(CounterIDs)
        /// is 0, not None, and 0 names no member.
        /// </summary>
        None = -1,
        AirFilterOnTime = 3900011,
        AirFilterPrintTime = 3900012,
        CleaningWizardOnTime = 3900009,
        CleaningWizardPrintTime = 3900010,
        Downtime = 3900013,
        ExternalAirFilterOnTime = 3900075,
        ExternalAirFilterPrintTime = 3900076,
        HowWizardOnTime = 3900043,
        HowWizardPrintTime = 3900042,
        IdleTime = 3900015,
        LoadCellCalibrationWizardOnTime = 3900044,
        /// <summary>
        /// Per-cartridge filter on-time, cartridges 0 to 5 at 3900097 to 3900102; the matching
        /// weight counters below run 3900091 to 3900096.
        /// </summary>
        MaterialFilterOnTimeCartridge0 = 3900097,
        MaterialFilterOnTimeCartridge1 = 3900098,
        MaterialFilterOnTimeCartridge2 = 3900099,
        MaterialFilterOnTimeCartridge3 = 3900100,
        MaterialFilterOnTimeCartridge4 = 3900101,
        MaterialFilterOnTimeCartridge5 = 3900102,
        /// <summary>
        /// The lower bay's six channels follow the upper bay's: upper channel 0 is 3900079 and
        /// lower channel 0 is 3900085, six higher; the filter-weight counters repeat the pattern
        /// with upper at 3900029 and lower at 3900035.
        /// </summary>
        MaterialFilterOnTimeLowerBayChannel0 = 3900085,
        MaterialFilterOnTimeLowerBayChannel1 = 3900086,
        MaterialFilterOnTimeLowerBayChannel2 = 3900087,
        MaterialFilterOnTimeLowerBayChannel3 = 3900088,
        MaterialFilterOnTimeLowerBayChannel4 = 3900089,
        MaterialFilterOnTimeLowerBayChannel5 = 3900090,
        MaterialFilterOnTimeUpperBayChannel0 = 3900079,
        MaterialFilterOnTimeUpperBayChannel1 = 3900080,
        MaterialFilterOnTimeUpperBayChannel2 = 3900081,
        MaterialFilterOnTimeUpperBayChannel3 = 3900082,
        MaterialFilterOnTimeUpperBayChannel4 = 3900083,
        MaterialFilterOnTimeUpperBayChannel5 = 3900084,
        MaterialFilterWeightCartridge0 = 3900091,
        MaterialFilterWeightCartridge1 = 3900092,
        MaterialFilterWeightCartridge2 = 3900093,
        MaterialFilterWeightCartridge3 = 3900094,
        MaterialFilterWeightCartridge4 = 3900095,
        MaterialFilterWeightCartridge5 = 3900096,
        MaterialFilterWeightLowerBayChannel0 = 3900035,
        MaterialFilterWeightLowerBayChannel1 = 3900036,
        MaterialFilterWeightLowerBayChannel2 = 3900037,
        MaterialFilterWeightLowerBayChannel3 = 3900038,
        MaterialFilterWeightLowerBayChannel4 = 3900039,
        MaterialFilterWeightLowerBayChannel5 = 3900040,
        MaterialFilterWeightUpperBayChannel0 = 3900029,
        MaterialFilterWeightUpperBayChannel1 = 3900030,
        MaterialFilterWeightUpperBayChannel2 = 3900031,
        MaterialFilterWeightUpperBayChannel3 = 3900032,
        MaterialFilterWeightUpperBayChannel4 = 3900033,
        MaterialFilterWeightUpperBayChannel5 = 3900034,
        MaterialPhWeightChannel0 = 3900045,
        MaterialPhWeightChannel1 = 3900046,
        MaterialPhWeightChannel2 = 3900047,
        MaterialPhWeightChannel3 = 3900048,
        MaterialPhWeightChannel4 = 3900049,
        MaterialPhWeightChannel5 = 3900050,
        /// <summary>
        /// Listed alphabetically, so Cartridge10 and Cartridge11 sit between 1 and 2, but the
        /// values follow the index: cartridge n is 3900051 + n, giving 3900061 for Cartridge10.
        /// </summary>
        MaterialPumpWorkTimeCartridge0 = 3900051,
        MaterialPumpWorkTimeCartridge1 = 3900052,
        MaterialPumpWorkTimeCartridge10 = 3900061,
        MaterialPumpWorkTimeCartridge11 = 3900062,
        MaterialPumpWorkTimeCartridge2 = 3900053,
        MaterialPumpWorkTimeCartridge3 = 3900054,
        MaterialPumpWorkTimeCartridge4 = 3900055,
        MaterialPumpWorkTimeCartridge5 = 3900056,
        MaterialPumpWorkTimeCartridge6 = 3900057,
        MaterialPumpWorkTimeCartridge7 = 3900058,
        MaterialPumpWorkTimeCartridge8 = 3900059,
        MaterialPumpWorkTimeCartridge9 = 3900060,
        /// <summary>
        /// The lettered pump work time counters form a separate block, 3900103 to 3900112, one per
        /// member in declaration order.
        /// </summary>
        MaterialPumpWorkTimeCartridge_0A = 3900103,
        MaterialPumpWorkTimeCartridge_0B = 3900104,
        MaterialPumpWorkTimeCartridge_1A = 3900105,
        MaterialPumpWorkTimeCartridge_1B = 3900106,
        MaterialPumpWorkTimeCartridge_2A = 3900107,
        MaterialPumpWorkTimeCartridge_2B = 3900108,
        MaterialPumpWorkTimeCartridge_3B = 3900109,
        MaterialPumpWorkTimeCartridge_3C = 3900110,
        MaterialPumpWorkTimeCartridge_4C = 3900111,
        MaterialPumpWorkTimeCartridge_5C = 3900112,
        PatternTestWizardOnTime = 3900007,
        PatternTestWizardPrintTime = 3900008,
        /// <summary>
        /// On-time and print-time pairs have no fixed order: here PrintTime (3900020) is one below
        /// OnTime (3900021), as with HowWizard, while PatternTest and CleaningWizard have OnTime
        /// first, so one ID cannot be derived from the other.
        /// </summary>
        PreventiveMaintenanceOnTime = 3900021,
        PreventiveMaintenancePrintTime = 3900020,
        PrinterRestart = 3900041,
        /// <summary>
        /// Three printheads: on-time at 3900063 to 3900065, print time at 3900066 to 3900068.
        /// </summary>
        PrintingHeadOnTime0 = 3900063,
        PrintingHeadOnTime1 = 3900064,
        PrintingHeadOnTime2 = 3900065,
        PrintingHeadPrintTime0 = 3900066,
        PrintingHeadPrintTime1 = 3900067,
        PrintingHeadPrintTime2 = 3900068,
        RollerWasteOnTime = 3900017,
        RollerWastePrintTime = 3900018,
        RollerWastePumpWorkTime = 3900069,
        ServiceStationWastePumpWorkTime = 3900070,
        SystemOnTime = 3900001,
        SystemPrintTime = 3900000,
        TermistorsPrintTime = 3900022,
        UvLampDose = 3900071,
        UvLampOnTime = 3900004,
        UvLampWorkTime = 3900003,
        WeightPrintedChannel0 = 3900023,
        WeightPrintedChannel1 = 3900024,
        WeightPrintedChannel2 = 3900025,
        WeightPrintedChannel3 = 3900026,
        WeightPrintedChannel4 = 3900027,
        WeightPrintedChannel5 = 3900028,
        WiperOnTime = 3900006,
        WiperWipes = 3900005,
        /// <summary>
        /// From here the IDs are assigned consecutively from 3900113 to 3900135, and
        /// WiperOnTimePrintTime follows at 3900137.
        /// </summary>
        AirFiltersOnTimePrintTime = 3900113,
        AirFiltersOnTimeSystemPrintTime = 3900114,
        BasicHoursVM = 3900115,
        BlockHeaterHoursVM = 3900116,
        CleaningWizardOnTimePrintTime = 3900117,
        CleaningWizardOnTimeSystemPrintTime = 3900118,
        ConsumablesHoursVM = 3900119,
        ExternalAirFiltersOnTimePrintTime = 3900120,
        ExternalAirFiltersOnTimeSystemPrintTime = 3900121,
        FanHoursVM = 3900122,
        HowOverdueOnTimePrintTime = 3900123,
        HowOverdueSystemPrintTime = 3900124,
        LoadCellCalibrationWizardOnTimePrintTime = 3900125,
        PatternTestWizardOnTimePrintTime = 3900126,
        PatternTestWizardOnTimeSystemPrintTime = 3900127,
        PreventiveMaintenanceOverdueOnTimePrintTime = 3900128,
        PreventiveMaintenanceOverdueSystemPrintTime = 3900129,
        RestartPrinter = 3900130,
        RollerWasteOnTimePrintTime = 3900131,
        RollerWasteOnTimeSystemPrintTime = 3900132,
        StandbyHoursVM = 3900133,
        SystemPrintCounter = 3900134,
        UVHoursVM = 3900135,
        WiperOnTimePrintTime = 3900137,
        /// <summary>
        /// An alias with the same value as WiperWipes: Enum.GetValues lists 3900005 twice and
        /// ToString on it may return either name.
        /// </summary>
        WiperNumOfWipes = WiperWipes
    }
}
