/*
 * Groups the per-door view models and is itself IDoorData, raising property changes and refreshed
 * with new door data through Update.
 */
using Common.Services.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IDoorsViewModel : INotifyPropertyChanged, IDoorData
    {
        IEnumerable<IDoorViewModel> DoorViewModels { get; }

        void Update(IDoorData data);
    }
}
