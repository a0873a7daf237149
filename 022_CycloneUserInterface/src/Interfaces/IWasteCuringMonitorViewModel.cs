/*
 * Waste curing readings refreshed by Update, which takes both curing data and wet waste pump data.
 */
using Common.Services.Interfaces;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IWasteCuringMonitorViewModel : IWasteCuringData
    {
        void Update(IWasteCuringData data, IWetWastePumpsData wasteData);
    }
}
