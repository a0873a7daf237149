/*
 * Builds maintenance database records. Each Create method wraps a payload model in a
 * MaintenanceData record with a fixed action, a status and an alert code. The payload is stored as
 * JSON together with a type-name string, and MaintenanceDataBase.FromJson uses that pair to
 * rebuild the model. A sequence record can later be updated: UpdateSequenceMaintenanceRecord
 * serializes a result list with one of the list helpers at the end of the class, nests that JSON
 * into the stored sequence payload, and returns a new record under the same Id.
 * MachineConfiguration must be set before a channel refill record is created, and ErrorTable, when
 * set, decides how alert codes are resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Models;
using Common.Business.Models;
using Common.Hardware.Interfaces.Resources;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;

namespace Common.Business.Factories
{
    /// <inheritdoc />
    public class MaintenanceDataFactory : IMaintenanceDataFactory
    {
        /// <summary>
        /// Read only by CreateChannelRefillMaintenanceData, which dereferences it without a null
        /// check, so it must be assigned before that call.
        /// </summary>
        public IMachineConfiguration MachineConfiguration { get; set; }
        /// <summary>
        /// When non-null, this table is the only source for alert lookup in
        /// CreateAlertMaintenanceData; when null, the built-in CycloneErrorsAlerts.Errors list is
        /// searched instead.
        /// </summary>
        public IDictionary<uint, Error> ErrorTable { get; set; }

        /// <inheritdoc />
        public IMaintenanceData CreatePrintJobMaintenanceData( )
        {
            // Only the action is set here; no JSON type or payload is attached.
            return new DataAccess.Values.MaintenanceData
            {
                Action = MaintenanceDbAction.UpdatePrintJobInfo
            };
        }

        /// <summary>
        /// The caller supplies the alert code and status; the payload keeps name, guid, print time
        /// and system-on time for later update by UpdateSequenceMaintenanceRecord.
        /// </summary>
        public IMaintenanceData CreateSequenceMaintenanceData(string name, Guid guid, uint alert, TimeSpan printTime, TimeSpan systemOnTime, MaintenanceDbStatus status)
        {
            var payload = new SequenceMaintenanceData(name, guid, printTime, systemOnTime);
            // JsonType is the full name of the concrete payload class, which FromJson later
            // receives together with JsonData to rebuild the object.
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.SaveSequenceInfo, status, alert)
            {
                JsonType = typeof(SequenceMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        /// <summary>
        /// Returns null when the record is null or its JSON or type string is empty; otherwise it
        /// returns whatever FromJson rebuilds, whichever payload type it holds.
        /// </summary>
        public IMaintenanceDataBase CreateSequenceMaintenanceData(IMaintenanceData record)
        {
            // The null-conditional covers a null record, so the next line can dereference record
            // directly.
            if (string.IsNullOrEmpty(record?.JsonData)) return null;
            if (string.IsNullOrEmpty(record.JsonType)) return null;
            return MaintenanceDataBase.FromJson(record);
        }

        /// <summary>
        /// Returns null for a record without JSON or type, the same record when nothing can be
        /// merged, or a new record carrying the nested list payload.
        /// </summary>
        public IMaintenanceData UpdateSequenceMaintenanceRecord(IMaintenanceData record,IList<IMaintenanceDataBase> payload=null)
        {
            if (string.IsNullOrEmpty(record?.JsonData)) return null;
            if (string.IsNullOrEmpty(record.JsonType)) return null;
            IMaintenanceData newPayload = null;
            // A null or empty payload list skips all merging and falls through to return the
            // original record.
            if (payload != null && payload.Any())
            {
                // Only the first element decides the serializer, and the checks are not exclusive:
                // if it implements several of these interfaces, the last matching check overwrites
                // newPayload, e.g. an item that is both IPatternTestData and IBlockStatusData is
                // saved as block status.
                if (payload.First() is IHowCalibrationResult) {
                    newPayload = CreateHowMaintenanceResults(payload);
                }
                if (payload.First() is IHRWMainResult) {
                    newPayload = CreateHeadsReplacementDataMaintenance(payload);
                }
                if (payload.First() is IPatternTestData) {
                    newPayload = CreatePatternTestDataMaintenance(payload);
                }
                if (payload.First() is IBlockStatusData) {
                    newPayload = CreateBlockStatusDataMaintenance(payload);
                }

                if (payload.First() is IChannelMrwStatus)
                {
                    newPayload = CreateMrwStatusDataMaintenance(payload);
                }

                // newPayload stays null when the first element matches none of the five
                // interfaces, and the original record is returned.
                if (newPayload != null) {
                    // If the stored JSON does not rebuild as a SequenceMaintenanceData, no merge
                    // happens and the original record is returned.
                    if (MaintenanceDataBase.FromJson(record) is SequenceMaintenanceData sequenceMaintenanceData) {
                        // The inner record contributes only its type string and JSON, nested as a
                        // pair; any earlier Payload on the sequence is replaced, not appended to.
                        sequenceMaintenanceData.Payload = new Tuple<string, string>(newPayload.JsonType, newPayload.JsonData);
                        var json = MaintenanceDataBase.ToJson(sequenceMaintenanceData);
                        // Action, status, alert and Id are copied from the input so the result
                        // refers to the same record; EndDateTime is stamped with local time at
                        // merge.
                        var maintenanceDataRecord = new DataAccess.Values.MaintenanceData(record.Action, record.Status, record.Alert)
                        {
                            JsonType = typeof(SequenceMaintenanceData).ToString(),
                            JsonData = json,
                            Id = record.Id,
                            EndDateTime = DateTime.Now
                        };
                        return maintenanceDataRecord;
                    }
                }
            }

            return record; // if newPayload is null returns same record
        }

        /// <summary>
        /// The alert is always the Unscheduled code; material types and the recoverable job default
        /// to null and are passed to the payload as given.
        /// </summary>
        public IMaintenanceData CreatePrintJobMaintenanceData(string name, MaintenanceDbStatus status, string[] materialTypeUsed = null, RecoverablePrintJob recoverablePrintJob=null)
        {
            var payload = new PrintJobMaintenanceData(name,materialTypeUsed, recoverablePrintJob); var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdatePrintJobInfo, status, CycloneErrorsAlerts.Unscheduled.Code)
            {
                JsonType = typeof(PrintJobMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        /// <inheritdoc />
        public IMaintenanceData CreateAlertMaintenanceData(uint alert)
        {
            // Example: with ErrorTable set but lacking code 7, the built-in list is not consulted
            // and the payload gets Unknown, while the record itself still stores the raw alert 7.
            Error alarmError = null;
            if (ErrorTable != null)
            {
                if (ErrorTable.ContainsKey(alert))
                    alarmError = ErrorTable[alert];
            }
            else
            {
                alarmError = CycloneErrorsAlerts.Errors.FirstOrDefault(i => i.Code == alert);
            }
            if (alarmError == null)
            {
                alarmError = CycloneErrorsAlerts.Unknown;
            }
            var payload = new AlertMaintenanceData(alarmError);
            // Alert records always use the resolved action and the CompletedWOutIssue status,
            // whatever the alert.
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintAlertResolved, MaintenanceDbStatus.CompletedWOutIssue, alert)
            {
                JsonType = typeof(AlertMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        /// <inheritdoc />
        public IMaintenanceData CreateCartridgeMaintenanceData(MaintenanceDbStatus status, ICartridgeInfo cartridgeInfo)
        {
            // Status comes from the caller; the alert is fixed to the Unscheduled code.
            var payload = new CartridgeMaintenanceData(cartridgeInfo);
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintCartRefilled, status, CycloneErrorsAlerts.Unscheduled.Code)
            {
                JsonType = typeof(CartridgeMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        /// <inheritdoc />
        public IMaintenanceData CreateHeadboardEepromMaintenanceData(IHeadboardInfoResource headboardInfo)
        {
            var payload = new HeadboardEepromMaintenanceData(headboardInfo);
            // default(MaintenanceDbStatus) is the enum's zero value; the printhead record below
            // uses the same status.
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintHbConfigSet, default(MaintenanceDbStatus), CycloneErrorsAlerts.Unscheduled.Code)
            {
                JsonType = typeof(HeadboardEepromMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        /// <inheritdoc />
        public IMaintenanceData CreatePrintheadEepromMaintenanceData(IPrintheadInfoResource printheadInfo)
        {
            var payload = new PrintheadEepromMaintenanceData(printheadInfo);
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintPhConfigSet, default(MaintenanceDbStatus), CycloneErrorsAlerts.Unscheduled.Code)
            {
                JsonType = typeof(PrintheadEepromMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        /// <inheritdoc />
        public IMaintenanceData CreateNumWipesMaintenanceData(uint numWipes)
        {
            var payload = new NumWipesMaintenanceData(numWipes);
            // Unlike the records above, JsonType here and in the following methods is the payload
            // interface's name rather than the concrete class, so FromJson receives an interface
            // name.
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintWiperReplaced, MaintenanceDbStatus.CompletedWOutIssue, CycloneErrorsAlerts.ScheduledReplaceWiper.Code)
            {
                JsonType = typeof(INumWipesMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        public IMaintenanceData CreateFansOnTimeMaintenanceData(TimeSpan fansOnTime)
        {
            var payload = new FansOnTimeMaintenanceData(fansOnTime);
            // This and the following record types reuse the UpdateSchedMaintWiperReplaced action,
            // so they are told apart only by alert code and JsonType.
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintWiperReplaced, MaintenanceDbStatus.CompletedWOutIssue, CycloneErrorsAlerts.ScheduledReplaceAirFilters.Code)
            {
                JsonType = typeof(IFansOnTimeMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        public IMaintenanceData CreateResinFilterMaintenanceData(IList<double> channelVolume, TimeSpan printTime)
        {
            var payload = new ResinFilterMaintenanceData(channelVolume, printTime);
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintWiperReplaced, MaintenanceDbStatus.CompletedWOutIssue, CycloneErrorsAlerts.ResinFilterTubeRecordUpdate.Code)
            {
                JsonType = typeof(IResinFilterMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        public IMaintenanceData CreatePressVacPumpTubeMaintenanceData(TimeSpan runTime)
        {
            var payload = new PressVacPumpTubeMaintenanceData(runTime);
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintWiperReplaced, MaintenanceDbStatus.CompletedWOutIssue, CycloneErrorsAlerts.ScheduledReplacePressVacPumpTube.Code)
            {
                JsonType = typeof(IPressVacPumpTubeMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        /// <summary>
        /// Each tuple holds two unsigned values that are passed unchanged to the payload.
        /// </summary>
        public IMaintenanceData CreatePrintheadCalMaintenanceData(int slot, Tuple<uint, uint> lastCalSecondsPrinting, Tuple<uint,uint> lastCalMicrolitresPrinted)
        {
            var payload = new PrintheadCalMaintenanceData(slot, lastCalSecondsPrinting, lastCalMicrolitresPrinted);
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintWiperReplaced, MaintenanceDbStatus.CompletedWOutIssue, CycloneErrorsAlerts.CalibratePrintheadRecordUpdate.Code)
            {
                JsonType = typeof(IPrintheadCalMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        public IMaintenanceData CreateChannelRefillMaintenanceData(float[] channelVolumes)
        {
            // The configured channel count is passed alongside the volumes array.
            var payload = new ChannelVolumesMaintenanceData(channelVolumes, MachineConfiguration.NumberOfChannels);
            var maintenanceData = new DataAccess.Values.MaintenanceData(MaintenanceDbAction.UpdateSchedMaintWiperReplaced, MaintenanceDbStatus.CompletedWOutIssue, CycloneErrorsAlerts.ChannelRefillUpdateAlert.Code)
            {
                JsonType = typeof(IChannelVolumesMaintenanceData).ToString(),
                JsonData = MaintenanceDataBase.ToJson(payload)
            };
            return maintenanceData;
        }

        /// <summary>
        /// The list helpers set only JsonType and JsonData, which is all
        /// UpdateSequenceMaintenanceRecord reads from them; the type string names a list of the
        /// concrete result class even though the input is typed as the base interface.
        /// </summary>
        public IMaintenanceData CreateHowMaintenanceResults(IList<IMaintenanceDataBase> howMainCalibrationResult)
        {
            var maintenanceData = new DataAccess.Values.MaintenanceData
            {
                JsonType = typeof(IList<HowCalibrationResult>).ToString(),
                JsonData = MaintenanceDataBase.ToJson(howMainCalibrationResult)
            };
            return maintenanceData;
        }

        /// <summary>
        /// Same shape as the calibration helper, labelled as a list of heads replacement results.
        /// </summary>
        public IMaintenanceData CreateHeadsReplacementDataMaintenance(IList<IMaintenanceDataBase> headsReplacementData)
        {
            var maintenanceData = new DataAccess.Values.MaintenanceData
            {
                JsonType = typeof(IList<HRWMainResult>).ToString(),
                JsonData = MaintenanceDataBase.ToJson(headsReplacementData)
            };
            return maintenanceData;
        }

        /// <summary>
        /// Same shape, labelled as a list of pattern test data.
        /// </summary>
        public IMaintenanceData CreatePatternTestDataMaintenance(IList<IMaintenanceDataBase> patternTestData)
        {
            var maintenanceData = new DataAccess.Values.MaintenanceData
            {
                JsonType = typeof(IList<PatternTestData>).ToString(),
                JsonData = MaintenanceDataBase.ToJson(patternTestData)
            };
            return maintenanceData;
        }

        /// <summary>
        /// Same shape, labelled as a list of block status data.
        /// </summary>
        public IMaintenanceData CreateBlockStatusDataMaintenance(IList<IMaintenanceDataBase> blockStatusData)
        {
            var maintenanceData = new DataAccess.Values.MaintenanceData
            {
                JsonType = typeof(IList<BlockStatusData>).ToString(),
                JsonData = MaintenanceDataBase.ToJson(blockStatusData)
            };
            return maintenanceData;
        }

        /// <summary>
        /// Same shape, labelled as a list of channel status entries.
        /// </summary>
        public IMaintenanceData CreateMrwStatusDataMaintenance(IList<IMaintenanceDataBase> mrwStatusData)
        {
            var maintenanceData = new DataAccess.Values.MaintenanceData
            {
                JsonType = typeof(IList<ChannelMrwStatus>).ToString(),
                JsonData = MaintenanceDataBase.ToJson(mrwStatusData)
            };
            return maintenanceData;
        }
    }
}
