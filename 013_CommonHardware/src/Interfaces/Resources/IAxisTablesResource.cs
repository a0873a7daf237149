/*
 * Holds table data as a JSON string, the same form that IPrinter.SetPositionCompensationTables
 * takes.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IAxisTablesResource : IResource
    {
        string JsonTableData { get; set; }
    }
}
