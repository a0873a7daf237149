namespace Common.Business.Interfaces.Configuration.Logical
{
    /// <summary>
    /// Settings of the USB drive available step.
    /// </summary>
    public interface IUsbDriveAvailableConfiguration : IConditionalConfiguration
    {
    }
}
