namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the mask alert primitive.
    /// </summary>
    public interface IMaskAlertConfiguration : IPrimitiveConfiguration
    {
    }
}
