/*
 * Pushes the parameter values stored in the database to the firmware through the parameter
 * manager, then deletes the force-restart-after-upgrade options through the upgrade registry
 * helper. The work runs on a thread-pool task, and any exception, including cancellation before
 * the task starts, is logged and reported as false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Helpers;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class UpdateFwParametersFromDb : Primitive, IUpdateFwParametersFromDb
    {
        /// <summary> Constructor </summary>
        public UpdateFwParametersFromDb(IUpdateFwParametersFromDbConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager) : base(OperationPrimitive.UpdateFwParametersFromDb, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            // The print manager is only checked for null and is not kept.
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
        }

        protected override async Task<bool>  DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Info, $"Running { DisplayName } ");

                // Do all actions asynchronously
                await Task.Run(() =>
                {
                    // Order matters: if the firmware update throws, the registry options are not
                    // deleted and the primitive returns false.
                    ParameterManager.UpdateFwWithDbParameters();
                    UpgradeRegistryHelper.DeleteForceRestartAfterUpgradeOptions();
                    Logger.Log(LogLevel.Info, "Delete is force restart after upgrade keys");
                    return true;
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown starting { DisplayName }");
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
