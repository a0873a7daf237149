/*
 * Named UV lamp with a settable Enable flag, refreshed from IMainUvLampData through Update.
 */
using Common.Services.Interfaces;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IMainUvLampViewModel : IMainUvLampData
    {
        string Name { get; set; }

        bool Enable { get; set; }

        void Update(IMainUvLampData axisData);
    }
}
