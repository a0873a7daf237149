namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the BOFA enable primitive.
    /// </summary>
    public interface IBofaEnableConfiguration : IPrimitiveConfiguration
    {
        bool IsBofaEnable { get; set; }
    }
}
