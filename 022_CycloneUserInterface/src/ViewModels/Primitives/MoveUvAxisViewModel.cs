/*
 * Holds the editable settings of a UV-axis move step (timeout, target position, speed and a
 * position-from-parameter flag) and converts them to an operation configuration. The constructor
 * fills these settings from the given configuration, or from the factory's MoveUvAxis
 * configuration when none is passed. HasChanges and Cancel both use the current Configuration as
 * their reference: one compares against it, the other copies it back. CreateConfiguration replaces
 * that reference with a configuration built from the current fields.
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

public class MoveUvAxisViewModel : PrimitiveViewModel, IMoveAxisPrimitive
{
    #region Fields
    private TimeSpan _timeout;
    private float    _position;
    private int      _speed;
    private bool _positionFromParameter;
    #endregion
    #region Constructor
    
    public MoveUvAxisViewModel(
        CancellationTokenSource tokenSource, 
        IOperationConfigurationFactory operationConfigurationFactory,
        IOperationConfiguration opConfiguration = null,
        IDragCanvas dragCanvas = null)
        : base(OperationPrimitive.MoveUvAxis, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
        // A null opConfiguration falls back to the factory's MoveUvAxis configuration. The 'as'
        // cast gives null for any object that is not an IAxisMoveConfiguration.
        IAxisMoveConfiguration primitive =
            (opConfiguration == null
                 ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MoveUvAxis)
                 : opConfiguration) as IAxisMoveConfiguration;
        // With no usable configuration, the fields stay at zero timeout, position 0, speed 0 and
        // false.
        if (primitive == null)
            return;

        // The setters raise PropertyChanged for each value that differs from those defaults.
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
            // The setter skips the write and the notification when Equals7DigitPrecision reports
            // the new value equal to the stored one.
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

    #region MyRegion

    
    /// <summary>
    /// Builds the configuration from the backing fields and stores it in Configuration, which
    /// HasChanges and Cancel then read.
    /// </summary>
    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
        Configuration = OperationConfigurationFactory.CreateMoveAxisConfiguration(
            OperationPrimitive.MoveUvAxis, Alias, id, nextId, _timeout, _position, _speed, _positionFromParameter);

        return Configuration;
    }
    public override bool HasChanges
    {
        get
        {
            // When primitive is null, every lifted comparison against null is true, so HasChanges
            // reports true. Position is compared here with exact float inequality, not with the
            // helper used by the setter.
            var primitive = Configuration as IAxisMoveConfiguration;

            return base.HasChanges
                   || _timeout != primitive?.Timeout
                   || _position != primitive?.Position
                   || _speed != primitive?.Speed || _positionFromParameter != primitive?.PositionFromParameter;
        }
    }
    public override void Cancel()
    {
        // Nothing is restored unless HasChanges is true; base.Cancel runs first.
        if (HasChanges)
        {
            base.Cancel();

            if (Configuration is IAxisMoveConfiguration primitive)
            {
                // The fields are assigned directly and all four notifications are raised
                // explicitly, so each bound property refreshes even if its value did not change.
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

    #endregion

    
}
