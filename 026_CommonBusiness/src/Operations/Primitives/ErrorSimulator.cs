/*
 * Simulates a fault by raising the configured error code through the primitive's error event, once
 * per run, until a repeat limit is passed. The run counter lives on the instance, so successive
 * runs share it. It is cleared when the limit is passed or by an uncancelled Uninitialize.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
  public class ErrorSimulator : Primitive, IErrorSimulator
  {
    private readonly uint _errorCode;
    private readonly int _repeat;
    private int _iteration;

    public ErrorSimulator(IErrorSimulatorConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : base(OperationPrimitive.ErrorSimulator, configuration, printer, errorHandler, parameterManager)
    {
      if (!configuration.IsValid) { throw new ArgumentOutOfRangeException(nameof(configuration)); }

      _errorCode = configuration.Error?.Code ?? 0;
      _repeat = configuration.Repeats;
    }

    public override void Uninitialize(bool cancelled)
    {
      // A cancelled run keeps its count, so the next run continues the same cycle.
      if (!cancelled) { _iteration = 0; }
    }

    protected override async Task<bool> DoWork(CancellationToken cancellationToken)
    {
      // With Repeats 2, runs with counter 0, 1 and 2 raise the error, and the fourth run resets to
      // 0 without raising. A missing error code gives 0, which disables raising.
      if (_iteration > _repeat || _errorCode == 0)
      {
        _iteration = 0;
        return true;
      }

      await Task.Run(() => RaiseEvent(this, new ErrorEventArgs(new[] { new ErrorData(_errorCode, 1) })), cancellationToken);
      _iteration++;
      return true;
    }
  }
}
