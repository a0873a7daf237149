/*
 * Represents the LaunchInstallerCommand operation primitive, which adds no editable fields of its
 * own. The constructor hands everything to the base and checks the supplied or factory-default
 * configuration without reading from it. HasChanges and Cancel reduce to the base class behaviour.
 * CreateConfiguration builds a new configuration from only the alias, id and next id, and keeps it
 * as Configuration.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class LaunchInstallerCommandViewModel : PrimitiveViewModel, ILaunchInstallerCommand
  {
    #region constructor

    /// <summary>
    /// opConfiguration has no default value here; passing null makes the constructor consult the
    /// factory.
    /// </summary>
    public LaunchInstallerCommandViewModel(CancellationTokenSource tokenSource,
      IOperationConfigurationFactory operationConfigurationFactory,
      IOperationConfiguration opConfiguration,
      IDragCanvas dragCanvas = null) :
      base(OperationPrimitive.LaunchInstallerCommand, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      if ((opConfiguration != null
        ? opConfiguration as ILaunchInstallerCommandConfiguration
        : operationConfigurationFactory.GetConfiguration(OperationPrimitive.LaunchInstallerCommand) as ILaunchInstallerCommandConfiguration
        ) is ILaunchInstallerCommandConfiguration configuration)
      {
      }
    }

    #endregion

    #region properties

    public override bool HasChanges
    {
      get
      {
        var changes = false;
        if (Configuration is ILaunchInstallerCommandConfiguration configuration)
        {
        }

        // changes stays false, so the result equals base.HasChanges.
        return changes || base.HasChanges;
      }
    }

    #endregion

    #region methods

    public override void Cancel()
    {
      base.Cancel();
      if (Configuration is ILaunchInstallerCommandConfiguration configuration)
      {
      }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      Configuration =
        OperationConfigurationFactory.CreateLaunchInstallerCommandConfiguration(Alias, id, nextId);
      return Configuration;
    }

    #endregion
  }
}
