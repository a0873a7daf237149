/*
 * Copies one configured boolean onto the maintenance manager's PreventResume flag when the
 * operation runs, as a synchronous step in an operation sequence. The constructor validates the
 * configuration and captures the flag once; DoWork then writes it on a thread-pool task and
 * reports true, or false when anything throws.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;


namespace Common.Business.Operations.Primitives
{
    public class PreventResume : Primitive, IPreventResume
    {
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly bool _preventResume;
        public PreventResume(IPreventResumeConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IMaintenanceManager maintenanceManager) : base(OperationPrimitive.PreventResume, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if(!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            _maintenanceManager = maintenanceManager ?? throw new ArgumentNullException(nameof(maintenanceManager));
            // The value is read once here, so later changes to the configuration object do not
            // affect what DoWork writes.
            _preventResume = configuration.PreventResume;
        }
        
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running operation {DisplayName}: {_preventResume}");

                // A token that is already cancelled makes the awaited task throw, and the catch
                // below turns that into a false result rather than an exception.
                await Task.Run(() =>
                {
                    _maintenanceManager.PreventResume = _preventResume;
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(ex);
                return false;
            }
        
            return true;
        }
    }
}
