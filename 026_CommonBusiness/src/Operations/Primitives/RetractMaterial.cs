/*
 * Retracts material on one channel by a configured number of steps through the printer, as a
 * synchronous primitive. The configuration must be valid. Channel and NumSteps are read from it
 * once and are read-only afterwards, so every run of an instance uses the same values.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class RetractMaterial : Primitive, IRetractMaterial
    {

        public RetractMaterial(IRetractMaterialConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : base(OperationPrimitive.RetractMaterial, configuration, printer, errorHandler, parameterManager)
        {
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));

            Channel = configuration.Channel;
            NumSteps = configuration.NumSteps;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                // A failed printer call or a cancelled token is logged and reported as false
                // instead of propagating.
                await Task.Run(() =>
                {
                    Printer.RetractMaterial(Channel, NumSteps);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during RetractMaterial");
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        public int Channel { get; }

        /// <summary>
        /// Unit metadata only; the count goes unchanged to Printer.RetractMaterial.
        /// </summary>
        [Units(Units.Steps)]
        public int NumSteps { get; } 
    }
}
