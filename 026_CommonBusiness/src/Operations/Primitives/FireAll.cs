/*
 * Fires printhead channels at a configured frequency, fire count and duration, and reports the
 * expected waste to the waste monitor before firing. Initialize decides whether a single
 * error-module channel is targeted. DoStart logs a fixed set of data-path registers, asks the
 * printer for the channel mask and calls FireAndReportWasteAsync, which reports waste, fires and
 * logs the same registers again. The register list, selected channels and error id are instance
 * state shared by these steps, so derived types using the protected helpers must set the registers
 * and channels first.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Hardware;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
  public class FireAll : AsyncPrimitive, IFireAll
  {
    protected readonly IPrintManager _printManager;
    protected readonly IMaterialManager _materialManager;
    private readonly IMachineConfiguration _machineConfiguration;
    private readonly IDataPathWrapper _dataPathWrapper;
    private int _errorId;
    private readonly bool _useErrorModuleId;
    private readonly double _constA;
    protected readonly IParameterManager _parameterManager;
    private readonly int _numOfNozzles;
    private readonly int _numOfChannels;
    private uint[] _registers; //list the registers to log

    public FireAll(IFireAllConfiguration configuration, IPrinter printer, IPrintManager printManager, IPrimitiveWasteMonitor wasteMonitor, IErrorHandler errorHandler, IDataPathWrapper dataPathWrapper, IParameterManager parameterManager, IMaterialManager materialManager, IMachineConfiguration machineConfiguration)
      : base(OperationPrimitive.FireAll, configuration, printer, errorHandler, parameterManager)
    {
      if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));

      _machineConfiguration = machineConfiguration;
      OddChannels = configuration.OddChannels;
      EvenChannels = configuration.EvenChannels;
      FrequencyHz = configuration.FrequencyHz;
      Duration = configuration.Duration;
      _parameterManager = parameterManager;
      _materialManager = materialManager;
      _printManager = printManager;
      PrimitiveWasteMonitor = wasteMonitor;

      _useErrorModuleId = configuration.UseErrorModuleId;
      _dataPathWrapper = dataPathWrapper;
      // -1 means no error module is targeted; Initialize recomputes it on every run.
      _errorId = -1;
      NumFires = configuration.NumFires;
      _constA = Math.Pow(10, -9);

      _numOfNozzles = _machineConfiguration.NumberOfNozzles;
      _numOfChannels = _machineConfiguration.NumberOfChannels;
    }

    public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
    {
      base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);

      // The error id is used only when an error status is supplied and the configuration enables
      // error-module targeting. Otherwise it is reset to -1, so a previous run's id does not carry
      // over.
      if (errorStatus != null && _useErrorModuleId)
        _errorId = ErrorEvaluator.ErrorId(errorStatus.ErrorCode);
      else
        _errorId = -1;
    }

    protected override async Task<bool> DoStart(CancellationToken cancellationToken)
    {
      try
      {
        var level = LogLevel.Debug;
        Logger.Log(level, $"Running operation {DisplayName}, OddChannels = {OddChannels}, EvenChannels = {EvenChannels}, FrequencyHz = {FrequencyHz}, Duration = {Duration.TotalMilliseconds} ms, NumFires = {NumFires}, ErrorId = {_errorId}");
        SetAndLogRegisters();
        // The returned mask is indexed by channel, and ReportWaste reads its first
        // NumberOfChannels entries.
        SelectedChannels = Printer.GetChannelsArray(OddChannels, EvenChannels, _errorId);
        await FireAndReportWasteAsync(cancellationToken);
      }
      catch (Exception e)
      {
        // Any failure, including a cancellation surfacing as TaskCanceledException, is logged and
        // becomes a false result instead of propagating.
        Logger.Log(LogLevel.Error, $"Exception thrown during FireAll");
        Logger.Log(e);
        return false;
      }
      return true;
    }

    protected void SetAndLogRegisters()
    {
      Logger.Log(LogLevel.Debug, $"set and log registers");
      // The same register list is logged before and after firing. FireAndReportWasteAsync relies
      // on this field having been set first.
      _registers = new uint[]{4104, 4116, 4128, 4108};
      _dataPathWrapper.LogRegisters(_registers);
    }
    
    protected async Task FireAndReportWasteAsync(CancellationToken cancellationToken)
    {
      Logger.Log(LogLevel.Debug, $"fireChannels = {string.Join(", ", SelectedChannels)}");

      // With no channel selected, nothing is reported or fired and AsyncId is left unchanged.
      if (SelectedChannels.Any())
      {
        ReportWaste();
        // Waste has already been reported at this point. Duration is truncated to whole
        // milliseconds, and the printer's returned id is stored in AsyncId.
        await Task.Run(()=> { AsyncId = Printer.FireAll(SelectedChannels, FrequencyHz, NumFires, (int)Duration.TotalMilliseconds); }, cancellationToken);
        _dataPathWrapper.LogRegisters(_registers);
      }
      else
      {
        Logger.Log(LogLevel.Debug, $"selected channels not found");
      }

    }

    private void ReportWaste()
    {
      Logger.Log(LogLevel.Debug, $"FireAll; ReportWaste; NumFires {NumFires}");
		  var spitVolumes = new float[_numOfChannels];
      // In error-module mode only the error channel gets a volume, so the error id must be below
      // NumberOfChannels. Every other entry stays 0.
      if (_useErrorModuleId && _errorId != -1)
      {
        spitVolumes[_errorId] = GetReportWasteValue(_errorId);
      }
      else
      {
        for (var channel = 0; channel < _numOfChannels; channel++)
        {
          if (SelectedChannels[channel])
          {
            spitVolumes[channel] = GetReportWasteValue(channel);
          }
        }
      }


      Logger.Log(LogLevel.Debug, $"spitVolumes = {string.Join(", ", spitVolumes)}");
     

      PrimitiveWasteMonitor.PrimitiveStarting(OperationPrimitive.FireAll, WasteInlet.Right, spitVolumes);
    }

    private float GetReportWasteValue(int channel)
    {
      var weight = _materialManager.GetDropWeightForChannel(channel);
      Logger.Log(LogLevel.Debug, $"FireAll; ReportWaste; channel = {channel} ; GetDropWeightForChannel = {weight}");
      // The value is drop weight times fires times nozzles, scaled by 10^-9. For example, weight
      // 10, 1000 fires and 500 nozzles give 10 × 1000 × 500 × 1e-9 = 0.005.
      return (float)(weight * NumFires * _constA * _numOfNozzles);
    }
    protected bool[] SelectedChannels { get; set; }
    public bool OddChannels { get; }
    public bool EvenChannels { get; }

    [Units(Units.Hertz)]
    public int FrequencyHz { get; }
    public int NumFires { get; set; }

    [Units(Units.Millisecond)]
    public TimeSpan Duration { get; }
    public IPrimitiveWasteMonitor PrimitiveWasteMonitor { get; }
  }
}
