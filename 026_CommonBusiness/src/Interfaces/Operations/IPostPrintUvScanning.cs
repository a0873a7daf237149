namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the PostPrintUvScanning step.
/// </summary>
public interface IPostPrintUvScanning : IAsyncPrimitive
{
}
