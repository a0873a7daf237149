namespace Common.Business.Interfaces.Logging
{
    /// <summary>
    /// Writes the waste curing log on a timer until it is disposed.
    /// </summary>
    public interface IWasteCuringLogModel : IDisposable
    {
    }
}
