/*
 * Runs the printer's FreezeWaste command on a worker thread, using the duty cycle and duration
 * supplied by the LED primitive base. Any exception is logged and reported as a false result. This
 * includes the cancellation raised when the run starts with an already cancelled token. The
 * duration is truncated to whole milliseconds.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
  public class FreezeWaste : LedPrimitive
  {
    public FreezeWaste(ILedConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : base(OperationPrimitive.FreezeWaste, configuration, printer, errorHandler, parameterManager)
    {
    }

    protected override async Task<bool> DoWork(CancellationToken cancellationToken)
    {
      try
      {
        await Task.Run(() => { Printer.FreezeWaste(DutyCycle, (int)Duration.TotalMilliseconds); }, cancellationToken);
      }
      catch (Exception e)
      {
        Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
        Logger.Log(e);
        return false;
      }

      return true;
    }
  }
}
