using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents parameter domination operation configuration.
/// </summary>
public sealed class ParameterDominationOperationConfiguration : OperationConfiguration, IParameterDominationOperationConfiguration
{
  /// <summary>
  /// Version 1.0 is the target of the migration defined below; raising it needs a matching
  /// migration entry.
  /// </summary>
  private static readonly Version Version = new Version(1, 0);
  /// <summary>
  /// Creates a new instance of the class.
  /// </summary>
  public ParameterDominationOperationConfiguration()
      : base(Version, OperationPrimitive.ParameterDominationOperation.ToString(), 1, -1)
  {
    // Default instance has no timeout set, so it stays zero and IsValid is false until Timeout is
    // given.
    Primitive = OperationPrimitive.ParameterDominationOperation;
  }

  ///<summary>
  ///Creates a new instance of the class by initializing base properties.
  ///</summary>
  ///<param name="alias">Alias for this operation.</param>
  ///<param name="index">Index of this operation.</param>
  ///<param name="nextOperationIndex">Index of the next operation. -1 indicates last operation.</param>
  ///<param name="timeout">Configured timeout for this operation.</param>
  public ParameterDominationOperationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
      : base(Version, alias, index, nextOperationIndex)
  {
    // Primitive is assigned here because the base constructor does not receive it.
    Primitive = OperationPrimitive.ParameterDominationOperation;
    // A zero or negative timeout makes IsValid false.
    Timeout = timeout;
  }

  /// <summary>
  /// Gets the configured timeout.
  /// </summary>
  public TimeSpan Timeout { get; set; }

  /// <summary>
  /// Requires a strictly positive timeout; for example TimeSpan.Zero fails, one millisecond passes,
  /// and the base checks must also hold.
  /// </summary>
  public override bool IsValid => Timeout.TotalMilliseconds > 0 && base.IsValid;

  /// <summary>
  /// Migrations lead stored configurations from older versions up to the current Version.
  /// </summary>
  protected override IEnumerable<ConfigMigration> GetMigrations()
  {
    // Moving from 0.0 to 1.0 changes no data; the entry only lets 0.0 configurations be accepted
    // as 1.0.
    return new ConfigMigration[] { new ConfigMigration(new Version(0, 0), new Version(1,0), () => { /* No action */}) };
  }
}
