/*
 * Wraps the HeatersOnMaxTemp operation step, which carries no settings beyond what the base view
 * model holds. Its configuration is built from Alias and the two ids alone, HasChanges is exactly
 * the base result, and Cancel is the base Cancel.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class HeatersOnMaxTempViewModel : PrimitiveViewModel, IHeatersOnMaxTemp
  {

    public HeatersOnMaxTempViewModel(CancellationTokenSource tokenSource,
      IOperationConfigurationFactory operationConfigurationFactory,
      IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
      : base(OperationPrimitive.HeatersOnMaxTemp, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      var op = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.HeatersOnMaxTemp)) as IHeatersOnMaxTempConfiguration;
      if (op != null)
      {
      }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      // Stores the new configuration as Configuration and also returns it; with no arguments, id
      // is 1 and nextId is -1.
      Configuration = OperationConfigurationFactory.CreateHeatersOnMaxTempConfiguration(Alias, id, nextId);
      return Configuration;
    }

    public override bool HasChanges
    {
      get
      {
        var op = Configuration as IHeatersOnMaxTempConfiguration;
        return base.HasChanges;
      }
    }

    public override void Cancel()
    {
      // Only the base state is reverted, because this step has no fields of its own.
      base.Cancel();
      var op = Configuration as IHeatersOnMaxTempConfiguration;
      if (op != null)
      {
      }
    }
  }
}
