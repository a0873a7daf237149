/*
 * Wraps a printhead's stored info resource and renders it as one long line for maintenance
 * display. The text covers the location, programming state, install and replace times, and on-time
 * counters. Each of the odd and even channel halves then adds its printing seconds, microliters,
 * material log, and single- and double-pulse Vpp calibration logs. Any exception while reading the
 * resource is logged, and whatever text was built up to that point is returned.
 */
using System;
using System.Text;
using Common.Business.Interfaces.Models;
using Common.Hardware.Interfaces.Resources;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Models
{
    public class PrintheadEepromMaintenanceData : MaintenanceDataBase, IPrintheadEepromMaintenanceData
    {
        /// <summary>
        /// Leaves PrintheadInfo null. It must be set before DisplayData is read, otherwise the
        /// exception is logged and an empty string results.
        /// </summary>
        public PrintheadEepromMaintenanceData()
        {

        }

        public PrintheadEepromMaintenanceData(IPrintheadInfoResource printheadInfo)
        {
            PrintheadInfo = printheadInfo;
        }

        public IPrintheadInfoResource PrintheadInfo { get; set; }

        public override string DisplayData
        {
            get
            {
                // One counter numbers the entries of every log. It is reset to 0 before each log
                // so that each list starts at Entry 0.
                int Entry = 0;
                StringBuilder sBuilder = new StringBuilder();
                // The try covers the whole build, so a failure in one part of the resource stops
                // further appending instead of failing the property.
                try
                {
                    sBuilder.Append($"Printhead {PrintheadInfo.Location} Info: ");
                    sBuilder.Append($"Programmed: {PrintheadInfo.Programmed} ");
                    sBuilder.Append($"InstalledTime: {PrintheadInfo.InstalledTime} ");
                    sBuilder.Append($"ReplacedTime: {PrintheadInfo.ReplacedTime} ");
                    sBuilder.Append($"OnSeconds1: {PrintheadInfo.OnSeconds1} ");
                    sBuilder.Append($"OnSeconds2: {PrintheadInfo.OnSeconds2} ");
                    // The odd-channel half comes first. The even-channel half below repeats the
                    // same order.
                    sBuilder.Append($"Odd Channel Info: ");
                    sBuilder.Append($"SecondsPrinting: {PrintheadInfo.OddHeadInfo.SecondsPrinting} ");
                    sBuilder.Append($"MicrolitersPrinted: {PrintheadInfo.OddHeadInfo.MicrolitersPrinted} ");
                    sBuilder.Append($"Material Log: ");
                    // Each material load is shown with its load time and material Id.
                    foreach (IMaterialLogEntry entry in PrintheadInfo.OddHeadInfo.MaterialLog)
                    {
                        sBuilder.Append($"Entry {Entry}-> ");
                        sBuilder.Append($"LoadTime: {entry.Time} ");
                        sBuilder.Append($"Id: {entry.Id} ");
                        Entry++;
                    }
                    sBuilder.Append($"Single Pulse Vpp Calibration Log: ");
                    Entry = 0;
                    // Single-pulse calibrations show the time and voltage in millivolts. The
                    // double-pulse log below uses the same layout.
                    foreach (IVppCalibrationLogEntry entry in PrintheadInfo.OddHeadInfo.SinglePulseVppCalibrationLog)
                    {
                        sBuilder.Append($"Entry {Entry}-> ");
                        sBuilder.Append($"Time: {entry.Time} ");
                        sBuilder.Append($"Millivolts: {entry.Millivolts} ");
                        Entry++;
                    }
                    sBuilder.Append($"Double Pulse Vpp Calibration Log: ");
                    Entry = 0;
                    foreach (IVppCalibrationLogEntry entry in PrintheadInfo.OddHeadInfo.DoublePulseVppCalibrationLog)
                    {
                        sBuilder.Append($"Entry {Entry}-> ");
                        sBuilder.Append($"Time: {entry.Time} ");
                        sBuilder.Append($"Millivolts: {entry.Millivolts} ");
                        Entry++;
                    }
                    // Fields and logs follow the same sequence as the odd half, so both halves can
                    // be compared field by field.
                    sBuilder.Append($"Even Channel Info: ");
                    sBuilder.Append($"SecondsPrinting: {PrintheadInfo.EvenHeadInfo.SecondsPrinting} ");
                    sBuilder.Append($"MicrolitersPrinted: {PrintheadInfo.EvenHeadInfo.MicrolitersPrinted} ");
                    sBuilder.Append($"Material Log: ");
                    Entry = 0;
                    foreach (IMaterialLogEntry entry in PrintheadInfo.EvenHeadInfo.MaterialLog)
                    {
                        sBuilder.Append($"Entry {Entry}-> ");
                        sBuilder.Append($"LoadTime: {entry.Time} ");
                        sBuilder.Append($"Id: {entry.Id} ");
                        Entry++;
                    }
                    sBuilder.Append($"Single Pulse Vpp Calibration Log: ");
                    Entry = 0;
                    foreach (IVppCalibrationLogEntry entry in PrintheadInfo.EvenHeadInfo.SinglePulseVppCalibrationLog)
                    {
                        sBuilder.Append($"Entry {Entry}-> ");
                        sBuilder.Append($"Time: {entry.Time} ");
                        sBuilder.Append($"Millivolts: {entry.Millivolts} ");
                        Entry++;
                    }
                    sBuilder.Append($"Double Pulse Vpp Calibration Log: ");
                    Entry = 0;
                    foreach (IVppCalibrationLogEntry entry in PrintheadInfo.EvenHeadInfo.DoublePulseVppCalibrationLog)
                    {
                        sBuilder.Append($"Entry {Entry}-> ");
                        sBuilder.Append($"Time: {entry.Time} ");
                        sBuilder.Append($"Millivolts: {entry.Millivolts} ");
                        Entry++;
                    }

                }
                catch (Exception ex)
                {
                    // After logging, control falls through to return the partial text.
                    Logger.Log(ex);
                }
                return sBuilder.ToString();
            }
        }
    }
}
