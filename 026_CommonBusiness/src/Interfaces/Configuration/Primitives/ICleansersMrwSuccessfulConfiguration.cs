namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the cleansers MRW successful primitive.
    /// </summary>
    public interface ICleansersMrwSuccessfulConfiguration : IPrimitiveConfiguration
    {
    }
}
