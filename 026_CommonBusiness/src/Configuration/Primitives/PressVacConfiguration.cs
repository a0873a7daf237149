using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents a vacuum suction configuration.
/// </summary>
public sealed class PressVacConfiguration : OperationConfiguration, IPressVacConfiguration
{
  /// <summary>
  /// Shared schema version for both constructors of this class.
  /// </summary>
  private static readonly Version Version = new Version(1, 0);

  ///<summary>
  ///Creates a new instance of the class.
  ///</summary>
  public PressVacConfiguration()
      : base(Version, OperationPrimitive.PressVac.ToString(), 1, -1)
  {
    // The default instance leaves Enable false, meaning no pressure is applied.
    Primitive = OperationPrimitive.PressVac;
  }

  ///<summary>
  ///Creates a new instance of the class by initializing base properties.
  ///</summary>
  ///<param name="alias">Alias for this operation.</param>
  ///<param name="index">Index of this operation.</param>
  ///<param name="nextIndex">Index of the next operation. -1 indicates last operation.</param>
  ///<param name="enable">Enable pressure.</param>
  public PressVacConfiguration(string alias, int index, int nextIndex, bool enable)
      : base(Version, alias, index, nextIndex)
  {
    // Primitive is assigned here because the base constructor does not receive it.
    Primitive = OperationPrimitive.PressVac;
    // True applies the pressure; false does not.
    Enable = enable;
  }

  /// <summary>
  /// Gets if pressure will be applied.
  /// </summary>
  public bool Enable { get; set; }
}
