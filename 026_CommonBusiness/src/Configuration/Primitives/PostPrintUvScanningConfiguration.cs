using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents a post print uv scanning operation configuration.
/// </summary>
public sealed class PostPrintUvScanningConfiguration : OperationConfiguration, IPostPrintUvScanningConfiguration
{
  /// <summary>
  /// Shared schema version for both constructors of this class.
  /// </summary>
  private static readonly Version Version = new Version(1, 0);

  ///<summary>
  ///Creates a new instance of the class.
  ///</summary>
  public PostPrintUvScanningConfiguration()
      : base(Version, OperationPrimitive.PostPrintUvScanning.ToString(), 1, -1)
  {
    // The default instance uses the primitive name as alias, index 1 and -1 as the next index,
    // making it a single final step.
    Primitive = OperationPrimitive.PostPrintUvScanning;
  }

  ///<summary>
  ///Creates a new instance of the class by initializing base properties.
  ///</summary>
  ///<param name="alias">Alias for this operation.</param>
  ///<param name="index">Index of this operation.</param>
  ///<param name="nextOperationIndex">Index of the next operation. -1 indicates last operation.</param>
  public PostPrintUvScanningConfiguration(string alias, int index, int nextOperationIndex)
      : base(Version, alias, index, nextOperationIndex)
  {
    // Timeout is not set by either constructor, so it stays zero unless assigned afterwards.
    Primitive = OperationPrimitive.PostPrintUvScanning;
  }

  /// <summary>
  /// Gets or sets the configured timeout.
  /// </summary>
  public TimeSpan Timeout { get; set; }
}
