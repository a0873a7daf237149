namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the reset mainboard primitive.
    /// </summary>
    public interface IResetMainboardConfiguration : IPrimitiveConfiguration
    {
    }
}
