namespace Common.DataAccess.Interfaces
{
#pragma warning disable CA1040 // Avoid empty interfaces
    /// <summary>
    /// Repository of parameter and counter values; no caller reads it through this interface yet.
    /// </summary>
    public interface IValueRepository
    {
    }
#pragma warning restore CA1040 // Avoid empty interfaces
}
