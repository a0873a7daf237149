using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents a power down operation configuration.
/// </summary>
public sealed class PowerDownConfiguration : OperationConfiguration, IPowerDownConfiguration
{
  /// <summary>
  /// Shared schema version for both constructors of this class.
  /// </summary>
  private static readonly Version Version = new Version(1, 0);

  ///<summary>
  ///Creates a new instance of the class.
  ///</summary>
  public PowerDownConfiguration()
      : base(Version, OperationPrimitive.PowerDown.ToString(), 1, -1)
  {
    // The default is a plain shutdown with no cache commit and no print head move.
    Primitive = OperationPrimitive.PowerDown;
    // False means shutdown; true means restart.
    IsRestart = false;
    // Only relevant for an ungentle shutdown, per the parameter description.
    CommitCache = false;
    // When true, the print head is moved to a serviceable state before shutdown if it is not
    // already in one.
    MovePhToSs = false;
  }

  ///<summary>
  ///Creates a new instance of the class by initializing base properties.
  ///</summary>
  ///<param name="alias">Alias for this operation.</param>
  ///<param name="index">Index of this operation.</param>
  ///<param name="nextIndex">Index of the next operation. -1 indicates last operation.</param>
  ///<param name="timeout">Configured timeout for this operation.</param>
  ///<param name="isRestart">Tells whether we want to restart or shutdown the emergency power down</param>
  ///<param name="commitCache">In case of a ungentle shutdown should the cache be commit.</param>
  ///<param name="movePhToSs">Shall the print head be moved to a serviceable state before shutdown. If not already in a SS</param>
  public PowerDownConfiguration(string alias, int index, int nextIndex, TimeSpan timeout, bool isRestart, bool commitCache, bool movePhToSs)
      : base(Version, alias, index, nextIndex)
  {
    // Primitive is assigned here because the base constructor does not receive it.
    Primitive = OperationPrimitive.PowerDown;
    // The parameterless constructor leaves Timeout at zero; only this constructor sets it.
    Timeout = timeout;
    IsRestart = isRestart;
    CommitCache = commitCache;
    MovePhToSs = movePhToSs;
  }

  /// <summary>
  /// Gets or sets the configured timeout.
  /// </summary>
  public TimeSpan Timeout { get; set; }

  /// <summary>
  /// Gets or sets if the power down operation will be a restart or shutdown
  /// </summary>
  public bool IsRestart { get; set; }

  /// <summary>
  /// Gets or sets if the cache should be committed
  /// </summary>
  public bool CommitCache { get; set; }

  /// <summary>
  /// Gets or sets if the print head shall be moved to a serviceable state.
  /// </summary>
  public bool MovePhToSs { get; set; }
}
