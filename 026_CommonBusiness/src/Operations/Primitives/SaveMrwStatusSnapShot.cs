/*
 * Asks the IMrwManager to save a snapshot, passing the IsUpdateTypeBegin flag taken from
 * configuration. The constructor rejects a null or invalid configuration and null managers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class SaveMrwStatusSnapShot : Primitive, ISaveMrwStatusSnapShot
    {
        /// <summary>
        /// Set from configuration in the constructor, but public, so it can be changed before
        /// DoWork reads it.
        /// </summary>
        public bool IsUpdateTypeBegin { get; set; }
        private IMrwManager _mrwManager;

        public SaveMrwStatusSnapShot(ISaveMrwStatusSnapShotConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager, IMrwManager mrwManager) :
            base(OperationPrimitive.SaveMrwStatusSnapShot, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            if (!configuration.IsValid)
            {
                throw new ArgumentOutOfRangeException(nameof(configuration));
            }

            if (printManager == null)
            {
                throw new ArgumentNullException(nameof(printManager));
            }

            if (mrwManager == null)
            {
                throw new ArgumentNullException(nameof(mrwManager));
            }

            _mrwManager = mrwManager;
            IsUpdateTypeBegin = configuration.IsUpdateTypeBegin;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, $"Running {DisplayName} ");
            // A zero delay does no waiting but throws if the token is already cancelled, so a
            // cancelled run never saves a snapshot.
            await Task.Delay(0, cancellationToken);

            // Exceptions from the manager are not caught here, so they pass on to whatever called
            // DoWork.
            _mrwManager.SaveMrwSnapshot(IsUpdateTypeBegin);
            return true;
        }
    }
}
