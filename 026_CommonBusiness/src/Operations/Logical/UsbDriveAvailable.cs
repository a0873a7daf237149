/*
 * Conditional operation that branches on whether a USB drive is present right now. It asks the
 * peripherals manager for its UsbDrive and sets the successor to the OK or the not-OK index. The
 * operation always reports success, so the outcome is carried only by the index it chooses.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
    public class UsbDriveAvailable : ConditionalOperation, IUsbDriveAvailable
    {
        private readonly IPeripheralsManager m_peripheralsManager;

        public UsbDriveAvailable(IUsbDriveAvailableConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPeripheralsManager peripheralsManager)
            : base(OperationPrimitive.UsbDriveAvailable, configuration, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException("configuration");
            if (peripheralsManager == null) throw new ArgumentNullException(nameof(peripheralsManager));
            m_peripheralsManager = peripheralsManager;
        }

        #region IOperation implementation

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Trace, "Running " + DisplayName + " ");

            // Finishes at once but throws if the token is already cancelled, so a cancelled run
            // chooses no branch.
            await Task.Delay(0, cancellationToken);

            // Only a non-null UsbDrive counts as available, and it is checked once at this moment.
            var ruleResult = m_peripheralsManager.UsbDrive != null;
            Logger.Log(LogLevel.Trace, $"UsbDriveAvailable: Rule evaluated to {ruleResult}");

            // Overwrites NextOperationIndex so the sequence continues at OkOperationIndex when a
            // drive is present and at NotOkOperationIndex otherwise.
            NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;

            return new OperationResult(true, NextOperationIndex);
        }

        #endregion
    }
}
