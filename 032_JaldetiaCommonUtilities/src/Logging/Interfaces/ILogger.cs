namespace Jaldetia.Common.Utilities.Logging.Interfaces
{
    /// <summary>A destination that <see cref="Logger"/> publishes its messages to.</summary>
    public interface ILogger
    {
        void Publish(ILogMessage message);
    }
}
