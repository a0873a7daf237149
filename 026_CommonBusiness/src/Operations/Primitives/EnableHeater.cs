/*
 * Switches one printer heater on or off as a sequence step, optionally forcing every other heater
 * off at the same time. The constructor takes the three properties from configuration, and DoWork
 * sends them to Printer.HeaterEnable on a worker task, returning false on any exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class EnableHeater : Primitive, IEnableHeater
    {
        public Heaters HeaterId { get; set; }
        public bool IsEnabled { get; set; }
        public bool DisableAllOtherHeaters { get; set; }

        public EnableHeater(IEnableHeaterConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
            : base(OperationPrimitive.EnableHeater, configuration, printer, errorHandler, parameterManager)
        {
            // handle all known exceptions with our standard error handling
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            // An invalid configuration fails construction rather than the run.
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");
            if (printManager == null)
                throw new ArgumentNullException("printManager");

            if (configuration != null)
            {
                HeaterId = configuration.HeaterId;
                IsEnabled = configuration.IsEnabled;
                DisableAllOtherHeaters = configuration.DisableAllOtherHeaters;
            }
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, $"Running {DisplayName} for Heater Id: {HeaterId}, IsEnabled = {IsEnabled}, DisableAllOtherHeaters = {DisableAllOtherHeaters}");
            try
            {
                await Task.Run(() =>
                {
                    // Walks every value of the Heaters enum and sends one HeaterEnable call per
                    // value: the chosen heater gets IsEnabled and all others get false. Example:
                    // with IsEnabled false, every heater ends up disabled.
                    if (DisableAllOtherHeaters)
                    {
                        foreach (object id in Enum.GetValues(typeof(Heaters)))
                        {
                            // The boxed enum value is unboxed to int and passed as the heater's
                            // numeric id.
                            Printer.HeaterEnable((int)(id), ((Heaters)id == HeaterId)? IsEnabled:false);
                        }
                    }
                    else
                        Printer.HeaterEnable((int)(HeaterId), IsEnabled);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Critical, $"Exception thrown during {DisplayName}");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
