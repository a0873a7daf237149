namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the MRW select materials primitive.
    /// </summary>
    public interface IMrwSelectMaterialsConfiguration : IPrimitiveConfiguration
    {
    }
}
