/*
 * Static lookup tables that tie counter IDs to the overdue warnings raised for them and group
 * counters for reset, cleaning, head replacement and single-counter handling. All members are
 * public static fields built by collection initializers when the class is first used, so every
 * caller shares and can modify the same instances. Several time counters map to one warning, so
 * the mapping is many-to-one.
 */
using System.Collections.Generic;
using Common.Services.Errors;

namespace Common.Services
{
    public class CountersData
    {
        /// <summary>
        /// Twenty counters map to warnings. Most come in OnTime/PrintTime pairs that share one
        /// warning; for example, both AirFilterOnTime and AirFilterPrintTime give
        /// AirFilterReplacementOverdueWarning. Looking up by warning therefore needs all matching
        /// keys, not just the first. A repeated key in this initializer makes Add throw when the
        /// class is first touched.
        /// </summary>
        public static Dictionary<CounterIDs, Error> CountersErrorsDictionary = new Dictionary<CounterIDs, Error>()
        {
            { CounterIDs.CleaningWizardOnTime, CycloneErrorsAlerts.CleaningWizardOverdueWarning },
            { CounterIDs.CleaningWizardPrintTime, CycloneErrorsAlerts.CleaningWizardOverdueWarning },
            { CounterIDs.PatternTestWizardPrintTime, CycloneErrorsAlerts.PatternTestOverdueWarning },
            { CounterIDs.PatternTestWizardOnTime, CycloneErrorsAlerts.PatternTestOverdueWarning },
            { CounterIDs.AirFilterOnTime, CycloneErrorsAlerts.AirFilterReplacementOverdueWarning },
            { CounterIDs.AirFilterPrintTime, CycloneErrorsAlerts.AirFilterReplacementOverdueWarning },
            { CounterIDs.ExternalAirFilterOnTime, CycloneErrorsAlerts.ExternalAirFilterReplacementOverdueWarning },
            { CounterIDs.ExternalAirFilterPrintTime, CycloneErrorsAlerts.ExternalAirFilterReplacementOverdueWarning },
            { CounterIDs.RollerWasteOnTime, CycloneErrorsAlerts.RollerWasteReplacementOverdueWarning },
            { CounterIDs.RollerWastePrintTime, CycloneErrorsAlerts.RollerWasteReplacementOverdueWarning },
            { CounterIDs.PreventiveMaintenanceOnTime, CycloneErrorsAlerts.PreventiveMaintenanceOverdueWarning },
            { CounterIDs.PreventiveMaintenancePrintTime, CycloneErrorsAlerts.PreventiveMaintenanceOverdueWarning },
            { CounterIDs.TermistorsPrintTime, CycloneErrorsAlerts.TermistorsReplacementPrintTimeOverdueWarning },
            { CounterIDs.HowWizardOnTime, CycloneErrorsAlerts.HowOverdueWarning },
            { CounterIDs.HowWizardPrintTime, CycloneErrorsAlerts.HowOverdueWarning },
            { CounterIDs.WiperWipes, CycloneErrorsAlerts.WiperReplacementOverdueWarning },
            { CounterIDs.WiperOnTime, CycloneErrorsAlerts.WiperReplacementOverdueWarning },
            { CounterIDs.LoadCellCalibrationWizardOnTime, CycloneErrorsAlerts.LoadCellCalibrationIsNeededWarning },
            { CounterIDs.ServiceStationWastePumpWorkTime, CycloneErrorsAlerts.ServiceStationWastePumpWorkTimeOverdueWarning },
            { CounterIDs.UvLampWorkTime, CycloneErrorsAlerts.UvLampOverdueWarning }
        };

        /// <summary>
        /// Two of these counters, the PreventiveMaintenance pair, also have warnings above.
        /// SystemPrintTime and SystemOnTime have no warning entry.
        /// </summary>
        public static List<CounterIDs> NoResetCounters = new List<CounterIDs>()
        {
            CounterIDs.SystemPrintTime,
            CounterIDs.PreventiveMaintenanceOnTime,
            CounterIDs.PreventiveMaintenancePrintTime,
            CounterIDs.SystemOnTime,
        };

        /// <summary>
        /// Both entries repeat the first two pairs of CountersErrorsDictionary with the same
        /// warning. Changing one table does not change the other.
        /// </summary>
        public static Dictionary<CounterIDs, Error> CountersCleaningDictionary = new Dictionary<CounterIDs, Error>()
        {
            { CounterIDs.CleaningWizardOnTime, CycloneErrorsAlerts.CleaningWizardOverdueWarning },
            { CounterIDs.CleaningWizardPrintTime, CycloneErrorsAlerts.CleaningWizardOverdueWarning }
        };

        /// <summary>
        /// The key is an exact string and the default comparer is case-sensitive, so a lookup must
        /// match the text character for character.
        /// </summary>
        public static Dictionary<string, int> CountersResetDictionary = new Dictionary<string, int>()
        {
            { "TELNEDEX PH replacement", 1 }
        };

        /// <summary>
        /// Head index n lists material weight channels 2n and 2n+1, then PrintingHeadOnTime n and
        /// PrintingHeadPrintTime n. For example, head 1 gives channels 2 and 3 and timers 1. Each
        /// array holds exactly four names in this order, so positional readers depend on it.
        /// </summary>
        public static Dictionary<int, string[]> HeadsReplacementCountersDictionary = new Dictionary<int, string[]>()
        {
            {0, new string[4] { "MaterialPhWeightChannel0", "MaterialPhWeightChannel1", "PrintingHeadOnTime0", "PrintingHeadPrintTime0" }},
            {1, new string[4] { "MaterialPhWeightChannel2", "MaterialPhWeightChannel3", "PrintingHeadOnTime1", "PrintingHeadPrintTime1" }},
            {2, new string[4] { "MaterialPhWeightChannel4", "MaterialPhWeightChannel5", "PrintingHeadOnTime2", "PrintingHeadPrintTime2" }}
        };

        /// <summary>
        /// This array holds 28 IDs. It includes every key of CountersErrorsDictionary, along with
        /// counters that have no warning, such as Downtime, IdleTime, PrinterRestart and
        /// UvLampDose.
        /// </summary>
        public static CounterIDs[] SingleCounters =
        {
            CounterIDs.SystemPrintTime,
            CounterIDs.SystemOnTime,
            CounterIDs.UvLampWorkTime, 
            CounterIDs.UvLampOnTime,
            CounterIDs.WiperWipes, 
            CounterIDs.WiperOnTime,
            CounterIDs.PatternTestWizardOnTime,
            CounterIDs.PatternTestWizardPrintTime,
            CounterIDs.CleaningWizardOnTime,
            CounterIDs.CleaningWizardPrintTime,
            CounterIDs.AirFilterOnTime, 
            CounterIDs.AirFilterPrintTime,
            CounterIDs.Downtime,
            CounterIDs.IdleTime,
            CounterIDs.RollerWasteOnTime,
            CounterIDs.RollerWastePrintTime,
            CounterIDs.PreventiveMaintenancePrintTime,
            CounterIDs.PreventiveMaintenanceOnTime,
            CounterIDs.TermistorsPrintTime,
            CounterIDs.PrinterRestart,
            CounterIDs.HowWizardPrintTime,
            CounterIDs.HowWizardOnTime,
            CounterIDs.LoadCellCalibrationWizardOnTime,
            CounterIDs.RollerWastePumpWorkTime,
            CounterIDs.ServiceStationWastePumpWorkTime,
            CounterIDs.UvLampDose,
            CounterIDs.ExternalAirFilterOnTime, 
            CounterIDs.ExternalAirFilterPrintTime
        }; 
    }
}
