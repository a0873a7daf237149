/*
 * Reads an axis position compensation table from the main board, or takes the stored table and
 * either writes it to the board or prepares it for display. DoStart does no hardware work itself:
 * it builds the list of step delegates assigned to DoStarts, and each delegate sets AsyncId for
 * the step it starts. All steps share one PositionCompensation helper, which also receives the
 * table text through UpdateAxisCompensationTableReceived.
 */
using Common.Business.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Common.Services;

namespace Common.Business.Operations.Primitives
{
    public class ReadWritePositionCompensation  : MultiAsyncPrimitive, IReadWritePositionCompensation
    {
        private readonly IReadWritePositionCompensationConfiguration _configuration;
        private readonly IPositionCompensation _positionCompensation;
    
        public ReadWritePositionCompensation(IReadWritePositionCompensationConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : base(OperationPrimitive.ReadWritePositionCompensation, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            
            _configuration = configuration;
        
            // BackupOnStartUp is passed to the helper here and is also used below to choose the
            // read path.
            _positionCompensation =  new PositionCompensation(printer, parameterManager, errorHandler, configuration.BackupOnStartUp);
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, "Running operation " + DisplayName);

                await Task.Delay(0, cancellationToken);
            
                List<Func<bool>> doStartsList = new List<Func<bool>>();

                // BackupOnStartUp forces the two-step read path even when IsRead is false; the
                // first step requests the table and the second processes it.
                if (_configuration.IsRead || _configuration.BackupOnStartUp)
                {
                    doStartsList.Add(() =>
                    {
                        AsyncId = _positionCompensation.GetPositionCompensationTable(_configuration.Axis);
                        return true;
                    });
                    doStartsList.Add(() =>
                    {
                        AsyncId = _positionCompensation.AfterAxisCompensationTableReceived();
                        return true;
                    });
                }
                else
                {
                    // Write or display path, run as a single step; the tables are read from the
                    // database for the axis each time the delegate runs.
                    doStartsList.Add(() =>
                    {
                        var tables =
                            _positionCompensation.GetDbPositionCompensationTable(_configuration.Axis);
                        
                        if (_configuration.SendToPrinter)
                        {
                            // Empty tables are not sent: an error event is raised and
                            // AsyncIdForSyncCmd is stored instead of a printer command id.
                            if (_positionCompensation.HasEmptyTables(tables))
                            {
                                Logger.Log(LogLevel.Warning, $"Attempt to update main-board compensation {_configuration.Axis} tables with empty tables");
                                RaiseEvent(CycloneErrorsAlerts.WriteEmptyZAxisTables.Code);
                                AsyncId = AsyncIdForSyncCmd;
                            }
                            else
                                AsyncId = _positionCompensation.SetPositionCompensationTables(_configuration.Axis, tables);
                        }
                        else
                        {
                            // When the tables are not sent, the converted tables go to the
                            // maintenance data for display and no command is issued.
                            MaintenanceOperationData.DisplayData = _positionCompensation.ConvertTablesForDisplay(tables);
                            AsyncId = AsyncIdForSyncCmd;
                        }
                        return true;

                    });
                }

                // The try block only guards building this list; code inside the delegates runs
                // when they are invoked, outside this method.
                DoStarts = doStartsList.ToArray();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting " +  DisplayName);
                Logger.Log(ex);
                return false;
            }

            return true;
        }

        public override void UpdateAxisCompensationTableReceived(string table)
        {
            // Stores the received text on the shared helper that the read steps also use.
            _positionCompensation.Table = table;
            Logger.Log(LogLevel.Debug, "Received AxisCompensationTable from MainBoard");
        }
    }
}
