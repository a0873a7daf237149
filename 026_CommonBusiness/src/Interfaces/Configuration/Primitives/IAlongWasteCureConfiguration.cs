namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the along waste cure primitive.
    /// </summary>
    public interface IAlongWasteCureConfiguration : ILedConfiguration
    {
    }
}
