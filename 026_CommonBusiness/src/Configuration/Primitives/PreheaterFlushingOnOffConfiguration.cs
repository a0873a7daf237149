using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents a preheater flushing dc pump on off configuration
/// </summary>
public sealed class PreheaterFlushingOnOffConfiguration : OperationConfiguration, IPreheaterFlushingOnOffConfiguration
{
  /// <summary>
  /// Shared schema version for both constructors of this class.
  /// </summary>
  private static readonly Version Version = new Version(1, 0);

  ///<summary>
  ///Creates a new instance of the class.
  ///</summary>
  public PreheaterFlushingOnOffConfiguration()
      : base(Version, OperationPrimitive.PreheaterFlushingOnOff.ToString(), 1, -1)
  {
    // The default instance leaves TurnOn false, so an unconfigured step means switching off.
    Primitive = OperationPrimitive.PreheaterFlushingOnOff;
  }

  ///<summary>
  ///Creates a new instance of the class by initializing base properties.
  ///</summary>
  /// <param name="alias">Alias for this operation.</param>
  /// <param name="index">Index of this operation.</param>
  /// <param name="nextOperationIndex">Index of the next operation. -1 indicates last operation.</param>
  /// <param name="turnOn">Turn preheater on. If false it means turn off.</param>
  public PreheaterFlushingOnOffConfiguration(string alias, int index, int nextOperationIndex, bool turnOn)
      : base(Version, alias, index, nextOperationIndex)
  {
    // Primitive is assigned here because the base constructor does not receive it.
    Primitive = OperationPrimitive.PreheaterFlushingOnOff;
    // True switches on, false switches off; there is no separate off primitive.
    TurnOn = turnOn;
  }

  /// <summary>
  /// Gets or sets if preheater should be turned on.
  /// </summary>
  public bool TurnOn { get; set; }
}
