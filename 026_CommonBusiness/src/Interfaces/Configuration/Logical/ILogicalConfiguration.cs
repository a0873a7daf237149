namespace Common.Business.Interfaces.Configuration.Logical
{
    /// <summary>
    /// Marks the settings of a logical step: one that steers the sequence rather than the printer.
    /// </summary>
    public interface ILogicalConfiguration
    {
    }
}
