/*
 * Starts a printer door lock or unlock as an asynchronous step, in the direction given by
 * LockDoor, which is taken from configuration and can be changed before a run.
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
    public class LockUnlockDoor : AsyncPrimitive, ILockUnlockDoor
    {
        public bool LockDoor { get; set; }

        public LockUnlockDoor(ILockUnlockDoorConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.LockUnlockDoor, configuration, printer, errorHandler, parameterManager)
        {
            // configuration must not be null, and only its LockDoor flag is read.
            LockDoor = configuration.LockDoor;
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running {this.DisplayName}; Lock = {LockDoor}");
                // The printer call runs on a worker thread. If the token is already cancelled, the
                // task never starts and the await throws, which the catch turns into false.
                await Task.Run(() =>
                {
                    // The id returned by the printer is kept in the inherited AsyncId.
                    AsyncId = Printer.LockUnlockDoor(LockDoor);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during LockUnlockDoor");
                Logger.Log(ex);
                return false;
            }
            
            return true;
        }
    }
}
