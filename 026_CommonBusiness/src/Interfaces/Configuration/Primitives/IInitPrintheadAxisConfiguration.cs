namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the init printhead axis primitive.
    /// </summary>
    public interface IInitPrintheadAxisConfiguration : IInitAxisPrimitiveConfiguration
    {
    }
}
