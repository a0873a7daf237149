/*
 * Puts the printer's heaters into the OnMaxTemp heater state, first setting the two heater
 * setpoints to the highest current heater reading (MaxHeatersCurrentTemperature) and to the
 * preheater's current reading. Both printer calls run on a thread-pool task. Any exception,
 * including one from cancellation, is logged with DisplayName and reported as false; otherwise the
 * result is true.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Jaldetia.Common.Utilities.Logging;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class HeatersOnMaxTemp : Primitive, IHeatersOnMaxTemp
    {
        public HeatersOnMaxTemp(IHeatersOnMaxTempConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.HeatersOnMaxTemp, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, "Running " + DisplayName + " ");

            try
            {
                // Task.Run only checks the token before starting: an already cancelled token makes
                // the await throw, which the catch turns into false; once running, the steps
                // aren't interrupted.
                await Task.Run(() => 
                {
                    var maxTemperature = Printer.MaxHeatersCurrentTemperature;
                    var preheaterTemperature = Printer.Preheater.CurrentTemperature;
                    // Both readings are scaled by 1000 and truncated by the int cast, e.g. 65.4567
                    // becomes 65456.
                    Printer.SetHeaterSetpoints((int)(maxTemperature * 1000), (int)(preheaterTemperature * 1000));
                    Printer.SetHeaterState((int)Hardware.HeaterState.OnMaxTemp);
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
