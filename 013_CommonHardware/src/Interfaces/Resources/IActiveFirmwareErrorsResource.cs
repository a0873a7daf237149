namespace Common.Hardware.Interfaces.Resources
{
    /// <summary>
    /// The errors that are active on the board now.
    /// </summary>
    public interface IActiveFirmwareErrorsResource : IFirmwareErrorsResource
    {
    }
}
