/*
 * Exposes environment readings as IEnvironmentData and refreshes them from new data through
 * Update.
 */
using Common.Services.Interfaces;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IEnvironmentMonitorViewModel : IEnvironmentData
    {
        void Update(IEnvironmentData data);
    }
}
