namespace Common.DataAccess.Interfaces
{
#pragma warning disable CA1040 // Avoid empty interfaces
    /// <summary>
    /// User authentication records of the back end database; no caller reads them through this interface yet.
    /// </summary>
    public interface IUserAuthenticationRepository
    {
    }
#pragma warning restore CA1040 // Avoid empty interfaces
}
