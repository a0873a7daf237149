/*
 * Edits the timeout of the InitUvAxis operation primitive and tracks it against a stored
 * configuration. The constructor takes the timeout from the supplied configuration or, if there is
 * none, from the factory's InitUvAxis default. CreateConfiguration sends InitUvAxis, the alias,
 * id, next id and timeout to the shared axis factory method. The result becomes the Configuration
 * that HasChanges compares with and Cancel restores from.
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
  public class InitUvAxisViewModel : PrimitiveViewModel, IAsyncPrimitive
  {
    #region members

    /// <summary>
    /// TimeSpan.Zero unless the constructor found an IInitUvAxisConfiguration.
    /// </summary>
    private TimeSpan _timeout;

    #endregion

    #region constructor

    public InitUvAxisViewModel(CancellationTokenSource tokenSource,
                                 IOperationConfigurationFactory operationConfigurationFactory,
                                 IOperationConfiguration opConfiguration = null,
                                 IDragCanvas dragCanvas = null)
      : base(OperationPrimitive.InitUvAxis, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      if ((opConfiguration != null
                    ? opConfiguration as IInitUvAxisConfiguration
                    : operationConfigurationFactory.GetConfiguration(OperationPrimitive.InitUvAxis) as
                        IInitUvAxisConfiguration
                    ) is IInitUvAxisConfiguration configuration)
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
        // Returns early for an equal value, so bindings see no redundant notification.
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
      // The returned object is also kept as Configuration for later change checks.
      Configuration =
        OperationConfigurationFactory.CreateInitAxisPrimitiveConfiguration(OperationPrimitive.InitUvAxis, Alias, id, nextId, _timeout);
      return Configuration;
    }

    public override bool HasChanges
    {
      get
      {
        // A missing or mistyped Configuration makes the primitive report changes.
        if (Configuration is IInitUvAxisConfiguration initUvAxisPrimitiveConfiguration)
        {
          return base.HasChanges || _timeout != initUvAxisPrimitiveConfiguration.Timeout;
        }

        return true;
      }
    }

    /// <summary>
    /// Reverts only when there are changes. It sets the property, so bindings are notified.
    /// </summary>
    public override void Cancel()
    {
      if (HasChanges)
      {
        base.Cancel();
        // Restoring through Timeout reuses its equality check, so an unchanged timeout raises no
        // notification.
        if (Configuration is IInitUvAxisConfiguration initUvAxisPrimitiveConfiguration)
        {
          Timeout = initUvAxisPrimitiveConfiguration.Timeout;
        }
      }
    }

    #endregion
  }
}
