namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the parameter domination operation primitive.
    /// </summary>
    public interface IParameterDominationOperationConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
