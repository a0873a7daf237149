/*
 * Turns the printer's press vacuum on or off as a synchronous primitive. The enable value is read
 * once at construction, and only when the configuration also implements IPressVacConfiguration.
 * DoWork sends that fixed value on a pool thread and reports any exception as false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using IPressVac = Common.Business.Interfaces.Operations.IPressVac;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class PressVac : Primitive, IPressVac
    {
        /// <summary>
        /// Stays false when the configuration is not an IPressVacConfiguration, so such a primitive
        /// always sends a disable.
        /// </summary>
        private readonly bool _enable;
        public PressVac(IOperationConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.PressVac, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration is IPressVacConfiguration configuration2)
            {
                _enable = configuration2.Enable;
            }
        }

        #region Implementation of IPressVac

        /// <summary>
        /// Read-only, because the value is fixed at construction.
        /// </summary>
        public bool Enable => _enable;

        #endregion

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(
                    () =>
                    {
                            Printer.ConfigurePressVac(_enable);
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
