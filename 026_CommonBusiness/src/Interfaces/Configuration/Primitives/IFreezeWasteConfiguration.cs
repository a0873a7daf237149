namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the freeze waste primitive.
    /// </summary>
    public interface IFreezeWasteConfiguration : ILedConfiguration
    {
    }
}
