using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents prevent resume operation configuration.
/// </summary>
public sealed class PreventResumeConfiguration : OperationConfiguration, IPreventResumeConfiguration
{
  /// <summary>
  /// Shared schema version for both constructors of this class.
  /// </summary>
  private static readonly Version Version = new Version(1, 0);

  ///<summary>
  ///Creates a new instance of the class.
  ///</summary>
  public PreventResumeConfiguration()
      : base(Version, OperationPrimitive.PreventResume.ToString(), 1, -1)
  {
    // Primitive is assigned here because the base constructor does not receive it.
    Primitive = OperationPrimitive.PreventResume;
    // Unlike the other boolean defaults in these primitives, this default is true, so an
    // unconfigured step blocks resume after power is restored.
    PreventResume = true;
  }

  ///<summary>
  ///Creates a new instance of the class by initializing base properties.
  ///</summary>
  ///<param name="alias">Alias for this operation.</param>
  ///<param name="index">Index of this operation.</param>
  ///<param name="nextOperationIndex">Index of the next operation. -1 indicates last operation.</param>
  ///<param name="preventResume">Prevent resume.</param>
  public PreventResumeConfiguration(string alias, int index, int nextOperationIndex, bool preventResume)
      : base(Version, alias, index, nextOperationIndex)
  {
    // Primitive is assigned here because the base constructor does not receive it.
    Primitive = OperationPrimitive.PreventResume;
    // Passing false lets printing resume once power is restored.
    PreventResume = preventResume;
  }

  /// <summary>
  /// Gets or sets if should resume printing on power is restored or not.
  /// </summary>
  public bool PreventResume { get; set; }
}
