namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the update FW parameters from DB primitive.
    /// </summary>
    public interface IUpdateFwParametersFromDbConfiguration : IPrimitiveConfiguration
    {
    }
}
