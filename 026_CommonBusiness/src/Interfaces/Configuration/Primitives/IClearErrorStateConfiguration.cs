namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the clear error state primitive.
    /// </summary>
    public interface IClearErrorStateConfiguration : IPrimitiveConfiguration
    {
        bool ClearAnyError { get; set; }
        bool ClearOfflineErrors { get; set; }
        bool ClearActiveErrors { get; set; }
    }
}
