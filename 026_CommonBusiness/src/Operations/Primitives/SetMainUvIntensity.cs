/*
 * Sets the main UV intensity. The constructor takes the intensity from the configuration, and
 * DoWork passes it to the printer on a thread-pool task, turning any exception into a false
 * result.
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
using Common.Utilities;

namespace Common.Business.Operations.Primitives {
    public class SetMainUvIntensity : Primitive, ISetMainUvIntensity {
        public SetMainUvIntensity(ISetMainUvIntensityConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager) :
                base(OperationPrimitive.SetMainUvIntensity, configuration, printer, errorHandler, parameterManager) {
            Intensity = configuration.Intensity;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken) {
            try {
                await Task.Run(() => {
                    Printer.SetMainUvIntensity(Intensity);
                }, cancellationToken);
            } catch (Exception e) {
                Logger.Log(LogLevel.Error, "Exception thrown during SetMainUvIntensity");
                Logger.Log(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Intensity is tagged in percent and forwarded without clamping, so a value such as 150
        /// reaches the printer unchanged. This class applies no bounds.
        /// </summary>
        [Units(Services.Units.Percent)]
        public int Intensity { get; set; }
    }
}
