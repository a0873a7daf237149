/*
 * Edits the timeout of the InitMaint operation primitive and tracks it against a stored
 * configuration. The constructor takes the timeout from the supplied configuration or, when none
 * is supplied, from the factory's InitMaint default. CreateConfiguration turns the current timeout
 * into a new configuration and keeps it as Configuration. HasChanges compares the timeout with
 * that configuration, and Cancel restores it from there.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using System;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class InitMaintViewModel : PrimitiveViewModel, IAsyncPrimitive
  {
    #region members

    /// <summary>
    /// Stays TimeSpan.Zero when the constructor finds no configuration that exposes a timeout.
    /// </summary>
    private TimeSpan _timeout;

    #endregion

    #region constructor

    public InitMaintViewModel(CancellationTokenSource tokenSource,
                                 IOperationConfigurationFactory operationConfigurationFactory,
                                 IOperationConfiguration opConfiguration = null,
                                 IDragCanvas dragCanvas = null)
      : base(OperationPrimitive.InitMaint, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      if ((opConfiguration != null
                    ? opConfiguration as IAsyncPrimitiveConfiguration
                    : operationConfigurationFactory.GetConfiguration(OperationPrimitive.InitMaint) as
                        IAsyncPrimitiveConfiguration
                    ) is IAsyncPrimitiveConfiguration configuration)
      {
        Timeout = configuration.Timeout;
      }
    }
    #endregion

    #region properties

    [DisplayName("Timeout")]
    public TimeSpan Timeout
    {
      get
      {
        return _timeout;
      }
      set
      {
        // An equal value returns early, so no notification is raised.
        if (value == _timeout)
          return;
        _timeout = value;
        NotifyPropertyChanged(String.Empty, nameof(Timeout));
      }
    }
    #endregion

    #region methods

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      // Replaces the baseline that HasChanges and Cancel compare against with a configuration
      // built from the current values.
      Configuration =
        OperationConfigurationFactory.CreateInitMaintConfiguration(Alias, id, nextId, _timeout);
      return Configuration;
    }

    public override bool HasChanges
    {
      get
      {
        // A null or differently typed Configuration always counts as a change.
        if (Configuration is IInitMaintConfiguration initMaintConfiguration)
        {
          // Example: stored 00:00:05 and edited 00:00:10 give true even when base.HasChanges is
          // false.
          return base.HasChanges || _timeout != initMaintConfiguration.Timeout ;
        }

        return true;
      }
    }

    /// <summary>
    /// Reverts only when something differs. The timeout is set through the property, so a change
    /// notification is raised.
    /// </summary>
    public override void Cancel()
    {
      // With no typed Configuration, HasChanges is true, so base.Cancel still runs but the timeout
      // is left as it is.
      if (HasChanges)
      {
        base.Cancel();
        if (Configuration is IInitMaintConfiguration initMaintConfiguration)
        {
          Timeout = initMaintConfiguration.Timeout;
        }
      }
    }

    #endregion
  }
}
