namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Watches both the primitives and the print travels to account for the waste they produce.
    /// </summary>
    public interface IWasteMonitor : IPrimitiveWasteMonitor, ITravelMonitor
    {
    }
}
