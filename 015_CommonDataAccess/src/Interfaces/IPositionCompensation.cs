using Common.Services;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// R and Z axis position compensation tables, stored as JSON.
    /// </summary>
    public interface IPositionCompensation
    {
        string GetRAxisTables();
        ResponseCode SetRAxisTables(string json);
        string GetZAxisTables();
        ResponseCode SetZAxisTables(string json);
    }
}
