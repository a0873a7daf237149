using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents a MRW select materials configuration.
/// </summary>
public sealed class MrwSelectMaterialsConfiguration : OperationConfiguration, IMrwSelectMaterialsConfiguration
{
  private static readonly Version Version = new Version(1, 0);

  ///<summary>
  ///Creates a new instance of the class.
  ///</summary>
  public MrwSelectMaterialsConfiguration()
      : base(Version, OperationPrimitive.MrwSelectMaterials.ToString(), 1, -1)
  {
    // Set after the base call because the base constructor takes no primitive; without it the
    // instance would not identify as a move UV axis step.
    Primitive = OperationPrimitive.MrwSelectMaterials;
  }

  ///<summary>
  ///Creates a new instance of the class by initializing base properties.
  ///</summary>
  /// <param name="alias">Alias for this operation.</param>
  /// <param name="index">Index of this operation.</param>
  /// <param name="nextOperationIndex">Index of the next operation. -1 indicates last operation.</param>
  public MrwSelectMaterialsConfiguration(string alias, int index, int nextOperationIndex)
      : base(Version, alias, index, nextOperationIndex)
  {
    // Same assignment as the parameterless constructor, so both paths report the same primitive.
    Primitive = OperationPrimitive.MrwSelectMaterials;
  }
}
