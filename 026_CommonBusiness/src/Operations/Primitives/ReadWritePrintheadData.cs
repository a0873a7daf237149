/*
 * Reads, writes and saves printhead identity data according to three configuration flags, run in a
 * fixed order within one synchronous DoWork. Reading asks the printer for each head's serial
 * number. Writing updates removed and installed dates on heads chosen from the last successful
 * head replacement sequence record. Saving copies the printer's serial numbers into left, middle
 * and right database parameters. None of the three steps catches exceptions, so a failure
 * propagates out of DoWork instead of returning false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Simulation.Interfaces;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Common.Services.Errors;
using Common.Business.Interfaces.Models;
using Common.Business.Models;

namespace Common.Business.Operations.Primitives
{
    public class ReadWritePrintheadData : Primitive, IReadWritePrintheadData
    {
        private readonly bool _readPrinthead;
        private readonly bool _writePrinthead;
        private readonly bool _savePrintheadSerialNumbersToDB;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// The head count comes from the machine configuration and is fixed at construction; it
        /// bounds the read loop and the save mapping.
        /// </summary>
        private readonly int _numHeads;

        public ReadWritePrintheadData(IReadWritePrintheadDataConfiguration configuration, 
            IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, 
            IMaterialManager materialManager, IMaintenanceDataManager maintenanceDataManager, 
            IMachineConfiguration machineConfiguration) : 
            base(OperationPrimitive.ReadWritePrintheadData, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (printer == null) throw new ArgumentNullException(nameof(printer));
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));
            if (maintenanceDataManager == null) throw new ArgumentNullException(nameof(maintenanceDataManager));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));

            _maintenanceDataManager = maintenanceDataManager;
            _machineConfiguration = machineConfiguration;
            _readPrinthead = configuration.ReadPrinthead;
            _writePrinthead = configuration.WritePrinthead;
            _savePrintheadSerialNumbersToDB = configuration.SavePrintheadSerialNumbersToDB;
            _numHeads = _machineConfiguration.NumberOfHeads;
        }

        /// <summary>
        /// The flags are independent, so any combination runs, in the order read, write, save; with
        /// all three false nothing happens and the result is still true.
        /// </summary>
        protected override Task<bool> DoWork(CancellationToken cancellationToken)
        {
            if (_readPrinthead)
                DoPrintheadSerialNumberRead();

            if (_writePrinthead)
                DoPrintheadSerialNumberWrite();

            if (_savePrintheadSerialNumbersToDB)
                DoSavePrintheadSerialNumbersToDB();

            return Task.FromResult(true);
        }

        private void DoPrintheadSerialNumberRead()
        {
            for (int head = 0; head < _numHeads; head++)
            {
                Logger.Log(LogLevel.Debug, $"reading EEPROM for head {head}");
                // Both branches issue the same read call; the simulated main board case only adds
                // a log line.
                bool isSimulatingBoard = Printer.MainBoard.MainBoardDevice is ISimulatedMainBoardDevice;
                if (!isSimulatingBoard)
                {
                    Printer.PrintheadSerialNumberRead(head);
                }
                else
                {
                    Logger.Log(LogLevel.Debug, $"Simulator - reading simulated PH serial number for head {head}");
                    Printer.PrintheadSerialNumberRead(head);
                }
            }
        }

        private void DoPrintheadSerialNumberWrite()
        {
            // Looks up the stored record of a successful sequence tied to the HRW status alert
            // code. A missing record, or one that does not deserialize to sequence maintenance
            // data, means nothing is written.
            var res = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.HRWStatusAlert.Code, MaintenanceDbStatus.Success);
            if (res != null)
            {
                ISequenceMaintenanceData sequenceMaintenanceDataRes = MaintenanceDataBase.FromJson(res) as ISequenceMaintenanceData;
                if (sequenceMaintenanceDataRes != null)
                {
                    var payload = sequenceMaintenanceDataRes.GetPayload();
                    var headsCount = sequenceMaintenanceDataRes.GetPayload().Count;

                    if (payload == null)
                        Logger.Log(LogLevel.Debug, $"payload is null");
                    else
                    {
                        for (int head = 0; head < headsCount; head++)
                        {
                            // Each payload entry is cast to IHRWMainResult. Dates are written only
                            // for heads whose IndexToReplace differs from their own index; heads
                            // where it equals the index are skipped.
                            if (!((IHRWMainResult)sequenceMaintenanceDataRes.GetPayload()[head]).IndexToReplace.Equals(head))  
                            {
                                Logger.Log(LogLevel.Debug, $"writing to head {head} EEPROM.");
                                Printer.PrintheadInfoSetRemovedDate(head);
                                Printer.PrintheadInfoSetInstalledDate(head);
                            }
                            else
                                Logger.Log(LogLevel.Debug, $"No need to replace head {head} , no need to write data");
                        }
                    }
                }
            }
        }

        private void DoSavePrintheadSerialNumbersToDB()
        {
            Logger.Log(LogLevel.Debug, "Save current PH serial numbers to DB");

            if (Printer.HeadSerialNumber != null)
            {
                // The two arrays are parallel: index i gives both the parameter and its log label.
                ParameterIDs[] phSerialNumParams = new ParameterIDs[]
                {
                    ParameterIDs.PH_SERIAL_NUM_LEFT,
                    ParameterIDs.PH_SERIAL_NUM_MIDDLE,
                    ParameterIDs.PH_SERIAL_NUM_RIGHT,
                };

                string[] headsDescription = new string[]
                {
                    "left", "middle", "right"
                };

                // Only three database parameters exist, so more than three heads logs an error and
                // saves nothing.
                if ((phSerialNumParams.Length < _numHeads) || (headsDescription.Length < _numHeads))
                {
                    Logger.Log(LogLevel.Error, $"Failed to save PH serial numbers to DB since number of Heads ({_numHeads}) is greater than maximum supported DB parameters ({phSerialNumParams.Length})");
                }
                else
                {
                    // Heads fill the slots from the right. Example: with 2 heads the offset is 3 -
                    // 2 = 1, so head 0 goes to middle and head 1 to right; with 1 head the offset
                    // is 2 and that head goes to right.
                    int deltaIndexToDatabase = phSerialNumParams.Length - _numHeads;   // if the number of printheads is lesss than 3 (max heads) we need to store the phs as the 'right' phs

                    for (int headIndex = 0; headIndex < _numHeads; headIndex++)
                    {
                        var sn = Printer.HeadSerialNumber[headIndex].SerialNumbers;
                        Logger.Log(LogLevel.Debug, "Set PH " + headsDescription[headIndex + deltaIndexToDatabase] + " in DB to " + sn);
                        // Printer.HeadSerialNumber must hold at least _numHeads entries; only the
                        // null case is checked above.
                        ParameterManager.SetValue(phSerialNumParams[headIndex + deltaIndexToDatabase], sn);
                    }
                }
            }
            else
            {
                Logger.Log(LogLevel.Error, $"Failed to save PH serial numbers to DB since Printer.HeadSerialNumber is 'null'");
            }
        }
    }
}
