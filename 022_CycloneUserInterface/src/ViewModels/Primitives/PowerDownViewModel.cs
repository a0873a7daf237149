/*
 * Editable settings of a power-down step: a timeout and three flags, IsRestart, CommitCache and
 * MovePhToSs. The constructor copies them from the supplied configuration, or from the factory's
 * PowerDown configuration when none is given. HasChanges checks the four values against
 * Configuration before consulting the base, and Cancel copies them back through the setters.
 * CreateConfiguration replaces Configuration with a new object built from the four values.
 */
using Cyclone.UserInterface.Attributes;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Operations;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using IDragCanvas = Cyclone.UserInterface.Interfaces.IDragCanvas;

namespace Cyclone.UserInterface.ViewModels.Primitives;

/// <summary>
/// The power down operation.
/// </summary>
public class PowerDownViewModel : PrimitiveViewModel, IPowerDown
{
    #region Constructor

    public PowerDownViewModel(
        CancellationTokenSource tokenSource,
        IOperationConfigurationFactory operationConfigurationFactory,
        IOperationConfiguration opConfiguration = null,
        IDragCanvas dragCanvas = null)
        : base(OperationPrimitive.PowerDown, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
        // A null opConfiguration falls back to the factory's PowerDown configuration. A
        // configuration of any other type becomes null through the 'as' cast.
        IPowerDownConfiguration primitive =
            (opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.PowerDown) : opConfiguration) as IPowerDownConfiguration;
        // With no matching configuration, the timeout stays zero and all three flags stay false.
        if (primitive == null)
            return;

        Timeout = primitive.Timeout;
        IsRestart = primitive.IsRestart;
        CommitCache = primitive.CommitCache;
        MovePhToSs = primitive.MovePhToSs;
    }

    #endregion

    #region Fields

    private TimeSpan _timeout;

    private bool _isRestart;

    private bool _commitCache;

    private bool _movePhToSs;

    #endregion Fields

    #region Properties


    /// <summary>
    /// These setters have no equality guard, so every assignment raises PropertyChanged. This
    /// includes the constructor and Cancel writing values that are already equal.
    /// </summary>
    public TimeSpan Timeout
    {
        get => _timeout;
        set
        {
            _timeout = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsRestart
    {
        get => _isRestart;
        set
        {
            _isRestart = value;
            NotifyPropertyChanged();
        }
    }

    public bool CommitCache
    {
        get => _commitCache;
        set
        {
            _commitCache = value;
            NotifyPropertyChanged();
        }
    }

    public bool MovePhToSs
    {
        get => _movePhToSs;
        set
        {
            _movePhToSs = value;
            NotifyPropertyChanged();
        }
    }

    #endregion

    /// <summary>
    /// The four values go to the factory in this order after the alias and ids. The result becomes
    /// the new Configuration.
    /// </summary>
    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
        Configuration = OperationConfigurationFactory.CreatePowerDownConfiguration(
            Alias, id, nextId, Timeout, IsRestart, CommitCache, MovePhToSs);

        return Configuration;
    }

    #region Overrides of OperationViewModel

    /// <inheritdoc />
    public override bool HasChanges
    {
        get
        {
            // The field comparisons run only when Configuration is an IPowerDownConfiguration.
            // Otherwise the result rests on base.HasChanges alone.
            var primitive = Configuration as IPowerDownConfiguration;

            if (primitive != null)
                if (Timeout != primitive.Timeout || IsRestart != primitive.IsRestart ||
                    CommitCache != primitive.CommitCache || MovePhToSs != primitive.MovePhToSs)
                    return true;

            return base.HasChanges;
        }
    }

    /// <inheritdoc />
    public override void Cancel()
    {
        // Nothing happens when HasChanges is false. Otherwise base.Cancel runs, then each value is
        // reassigned from Configuration, which raises four notifications.
        if (HasChanges)
        {
            base.Cancel();

            var opConfig = Configuration as IPowerDownConfiguration;

            if (opConfig != null)
            {
                Timeout = opConfig.Timeout;
                IsRestart = opConfig.IsRestart;
                CommitCache = opConfig.CommitCache;
                MovePhToSs = opConfig.MovePhToSs;
            }
        }
    }

    #endregion
}
