namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Whether the back end's genuine-material API is simulated.
    /// </summary>
    public interface IGmApiWrapperAdapter
    {
        bool IsSimulated { get; }
    }
}
