namespace Common.DataAccess.Interfaces;
#pragma warning disable CA1040 // No empty interfaces
/// <summary>
/// Cyclone protocol specification version 4.5030S
/// Chapter 3.1.5
/// List of cyclone supported tables
/// Could be extended to have additional functionality
/// for the certain DB tables
/// </summary>
public interface ICycloneRepository : IPrintJobRepository, IUserAuthenticationRepository, IWasteVolumeRepository, IWasteChannelVolumeRepository, IShutdownStateRepository, IMaintenanceOperationRepository
{
    /// <summary>
    /// Initializes this instance.
    /// </summary>
    /// <returns></returns>
    string Initialize();
}
#pragma warning restore CA1040 // Avoid empty interfaces
