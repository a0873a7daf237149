namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the wet HOW fire all primitive.
    /// </summary>
    public interface IWetHOWFireAllConfiguration : IFireAllConfiguration
    {
    }
}
