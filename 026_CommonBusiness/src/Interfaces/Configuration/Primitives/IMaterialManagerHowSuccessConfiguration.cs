namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the material manager HOW success primitive.
    /// </summary>
    public interface IMaterialManagerHowSuccessConfiguration : IPrimitiveConfiguration
    {
    }
}
