namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the selective set headboard VPP primitive.
    /// </summary>
    public interface ISelectiveSetHeadboardVppConfiguration : IAsyncPrimitiveConfiguration
    {
        bool SelectiveSetVpp { get; set; }
    }
}
