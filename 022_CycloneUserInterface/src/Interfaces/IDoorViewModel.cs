/*
 * A single door's name and open state, refreshed from IDoorData through Update.
 */
using Common.Services.Interfaces;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IDoorViewModel
    {
        string Name { get; }

        bool Open { get; }

        void Update(IDoorData data);
    }
}
