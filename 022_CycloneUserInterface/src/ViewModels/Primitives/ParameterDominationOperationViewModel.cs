/*
 * Exposes a single editable Timeout for the ParameterDominationOperation step and converts it to
 * an operation configuration. The constructor takes Timeout from the supplied configuration, or
 * from the factory's configuration for this primitive when none is given. HasChanges compares
 * Timeout with the current Configuration, and Cancel restores Timeout from it. CreateConfiguration
 * replaces Configuration with one built from Timeout, which changes that reference.
 */
using System.ComponentModel;
using System.Threading;
using Cyclone.UserInterface.Attributes;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Operations;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using IDragCanvas = Cyclone.UserInterface.Interfaces.IDragCanvas;
using IOperationConfiguration = Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration;
using IParameterDominationOperationConfiguration = Common.Business.Interfaces.Configuration.Primitives.IParameterDominationOperationConfiguration;

namespace Cyclone.UserInterface.ViewModels.Primitives;

public class ParameterDominationOperationViewModel : PrimitiveViewModel, IParameterDominationOperationViewModel
{
  #region Constructor

  public ParameterDominationOperationViewModel(
    CancellationTokenSource tokenSource,
    IOperationConfigurationFactory operationConfigurationFactory,
    IOperationConfiguration opConfig = null,
    IDragCanvas dragCanvas = null)
    : base(OperationPrimitive.ParameterDominationOperation, tokenSource, operationConfigurationFactory, opConfig, dragCanvas)
  {
    // A null opConfig falls back to the factory's configuration for this primitive. A result of
    // another type becomes null through the 'as' cast.
    IParameterDominationOperationConfiguration primitive =
      (opConfig == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ParameterDominationOperation) : opConfig) as IParameterDominationOperationConfiguration;
    if (primitive == null)
      return;

    // If no matching configuration is found, Timeout stays at TimeSpan.Zero.
    Timeout = primitive.Timeout;
  }

  #endregion

  #region Overrides of OperationViewModel

  /// <inheritdoc/>
  public override IOperationConfiguration CreateConfiguration(int id = 1, int nextOperationId = -1)
  {
    // The parameter name nextOperationId is passed in the same position as nextId in the sibling
    // view models.
    Configuration = OperationConfigurationFactory.CreateParameterDominationConfiguration(
      Alias, id, nextOperationId, Timeout);

    return Configuration;
  }

  #endregion

  #region Properties

  /// <summary>
  /// The configuration timeout.
  /// </summary>
  [DisplayName("Timeout")]
  public TimeSpan Timeout
  {
    get { return _timeout; }
    set
    {
      // An unchanged value leaves the field as it is and raises no notification.
      if (_timeout == value) return;
      _timeout = value;
      NotifyPropertyChanged();
    }
  }

  /// <inheritdoc/>
  public override bool HasChanges
  {
    get
    {
      var primitive = Configuration as IParameterDominationOperationConfiguration;

      return base.HasChanges
             || Timeout != primitive.Timeout;
    }
  }

  #endregion

  #region Methods

  /// <inheritdoc/>
  public override void Cancel()
  {
    // Restoring goes through the Timeout setter, so PropertyChanged fires only if the stored value
    // actually differs from the configuration's value.
    if (HasChanges)
    {
      base.Cancel();

      if (Configuration is IParameterDominationOperationConfiguration primitive)
      {
        Timeout = primitive.Timeout;
      }
    }
  }

  #endregion

  #region Fields

  /// <summary>
  /// Backing field for Timeout. It is read by HasChanges and CreateConfiguration.
  /// </summary>
  private TimeSpan _timeout;

  #endregion
}
