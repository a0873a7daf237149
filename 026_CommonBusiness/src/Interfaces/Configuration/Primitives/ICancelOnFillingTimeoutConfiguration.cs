namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the cancel on filling timeout primitive.
    /// </summary>
    public interface ICancelOnFillingTimeoutConfiguration : IPrimitiveConfiguration
    {
        int MaxFillingTimeouts { get; set; }
    }
}
