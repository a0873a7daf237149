/*
 * Named LED with a settable Enable flag, refreshed from ISSLedData through Update.
 */
using Common.Services.Interfaces;

namespace Cyclone.UserInterface.Interfaces
{
    public interface ISSLedViewModel : ISSLedData
    {
        string Name { get; set; }

        bool Enable { get; set; }

        void Update(ISSLedData SSLedData);
    }
}
