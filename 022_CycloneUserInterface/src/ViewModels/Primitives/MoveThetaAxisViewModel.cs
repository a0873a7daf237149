/*
 * Holds the editable settings of a theta-axis move step (timeout, target position, speed, and
 * whether the position comes from a parameter) and turns them into an operation configuration. The
 * constructor fills these settings from a supplied configuration or, when none is given, from the
 * factory's configuration for MoveThetaAxis. HasChanges compares the fields with the current
 * Configuration, and Cancel copies that Configuration back into them. CreateConfiguration replaces
 * Configuration with one built from the fields, so that object becomes what the other two compare
 * against and restore from.
 */
using System;
using System.ComponentModel;
using Cyclone.UserInterface.Attributes;
using Cyclone.UserInterface.Interfaces;
using Jaldetia.Common.Utilities.Helpers;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using IDragCanvas = Cyclone.UserInterface.Interfaces.IDragCanvas;

namespace Cyclone.UserInterface.ViewModels.Primitives;

public class MoveThetaAxisViewModel : PrimitiveViewModel, IMoveAxisPrimitive
{
    #region Fields

    private TimeSpan _timeout;
    private float    _position;
    private int      _speed;
    private bool _positionFromParameter;
    #endregion
    #region Constructor

    public MoveThetaAxisViewModel(
        CancellationTokenSource tokenSource, 
        IOperationConfigurationFactory operationConfigurationFactory,
        IOperationConfiguration opConfiguration,
        IDragCanvas dragCanvas = null)
        : base(OperationPrimitive.MoveThetaAxis, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
        // A null opConfiguration falls back to the factory's MoveThetaAxis configuration. The 'as'
        // cast yields null when the object is not an IMoveThetaAxisConfiguration.
        IMoveThetaAxisConfiguration primitive =
            (opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MoveThetaAxis) : opConfiguration) as IMoveThetaAxisConfiguration;
        // Without a matching configuration the fields keep their type defaults: zero timeout,
        // position 0, speed 0 and false.
        if (primitive == null)
            return;

        // Assigning through the setters raises PropertyChanged for each value that differs from
        // those defaults.
        Timeout = primitive.Timeout;
        Position = primitive.Position;
        Speed = primitive.Speed;
        PositionFromParameter = primitive.PositionFromParameter;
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
            if (value == _timeout) return;
            _timeout = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// The target position.
    /// </summary>
    [DisplayName("Position")]
    public float Position
    {
        get { return _position; }
        set
        {
            // Position is compared with Equals7DigitPrecision rather than ==. A value that this
            // helper reports as equal neither overwrites the field nor raises a notification.
            if (value.Equals7DigitPrecision(_position)) return;
            _position = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// The speed.
    /// </summary>
    [DisplayName("Speed")]
    public int Speed
    {
        get { return _speed; }
        set
        {
            if (value == _speed) return;
            _speed = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("PositionFromParameter")]
    public bool PositionFromParameter
    {
        get { return _positionFromParameter; }
        set
        {
            if (value == _positionFromParameter) return;
            _positionFromParameter = value;
            NotifyPropertyChanged();
        }
    }
    

    #endregion

    #region Properties

    /// <inheritdoc/>
    public override bool HasChanges
    {
        get
        {
            // If Configuration is not an IAxisMoveConfiguration, primitive is null and the lifted
            // comparison _timeout != null is true. The expression therefore returns true before
            // primitive.Position is ever read.
            var primitive = Configuration as IAxisMoveConfiguration;

            return base.HasChanges
                   || _timeout != primitive?.Timeout
                   || !_position.Equals7DigitPrecision(primitive.Position)
                   || _speed != primitive?.Speed || _positionFromParameter != primitive?.PositionFromParameter;
        }
    }

    #endregion
    #region Methods

    /// <inheritdoc/>
    public override void Cancel()
    {
        // Values are restored only when something differs, and base.Cancel runs before the fields
        // are reset from Configuration.
        if (HasChanges)
        {
            base.Cancel();

            if (Configuration is IAxisMoveConfiguration primitive)
            {
                // The fields are written directly instead of through the setters. All four
                // notifications are then raised, so bindings refresh even for values that were
                // already equal.
                _timeout = primitive.Timeout;
                _position = primitive.Position;
                _speed    = primitive.Speed;
                _positionFromParameter = primitive.PositionFromParameter;
                NotifyPropertyChanged(nameof(Timeout));
                NotifyPropertyChanged(nameof(Position));
                NotifyPropertyChanged(nameof(Speed));
                NotifyPropertyChanged(nameof(PositionFromParameter));
            }
        }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
        // The new configuration is built from the backing fields in the factory's parameter order
        // and stored in Configuration.
        Configuration = OperationConfigurationFactory.CreateMoveAxisConfiguration(
            OperationPrimitive.MoveThetaAxis, Alias, id, nextId, _timeout, _position, _speed, _positionFromParameter);

        return Configuration;
    }

    #endregion
}
