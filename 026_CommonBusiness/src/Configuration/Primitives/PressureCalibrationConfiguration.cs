using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents a pressure calibration configuration.
/// </summary>
public sealed class PressureCalibrationConfiguration : OperationConfiguration, IPressureCalibrationConfiguration
{
  /// <summary>
  /// Shared schema version for both constructors of this class.
  /// </summary>
  private static readonly Version Version = new Version(1, 0);

  ///<summary>
  ///Creates a new instance of the class.
  ///</summary>
  public PressureCalibrationConfiguration()
      : base(Version, OperationPrimitive.PressureCalibration.ToString(), 1, -1)
  {
    // The default instance leaves Timeout at zero; the constructor below is the only one that sets
    // it.
    Primitive = OperationPrimitive.PressureCalibration;
  }

  ///<summary>
  ///Creates a new instance of the class by initializing base properties.
  ///</summary>
  /// <param name="alias">Alias for this operation.</param>
  /// <param name="index">Index of this operation.</param>
  /// <param name="nextIndex">Index of the next operation. -1 indicates last operation.</param>
  /// <param name="timeout">Configured timeout for this operation.</param>
  public PressureCalibrationConfiguration(string alias, int index, int nextIndex, TimeSpan timeout)
      : base(Version, alias, index, nextIndex)
  {
    // Primitive is assigned here because the base constructor does not receive it.
    Primitive = OperationPrimitive.PressureCalibration;
    // Unlike ParameterDominationOperationConfiguration, this class does not check that the timeout
    // is positive.
    Timeout = timeout;
  }

  /// <summary>
  /// Gets or sets the configured timeout.
  /// </summary>
  public TimeSpan Timeout { get; set; }
}
