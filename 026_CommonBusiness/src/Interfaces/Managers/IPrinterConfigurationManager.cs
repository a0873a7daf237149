using Common.Services.Interfaces;
using Common.Services.Interfaces.Configurations;

namespace Common.Business.Interfaces.Managers
{
    /// <summary>
    /// Hands out snapshots of the printer configuration and of the printer's system data.
    /// </summary>
    public interface IPrinterConfigurationManager
    {
        IConfiguration GetConfiguration();

        IPrinterSystemData GetPrinterIpData();
    }
}
