/*
 * Tool pane listing channel material view models in an observable collection, so bound lists
 * follow additions and removals.
 */
using System.Collections.ObjectModel;
using Cyclone.UserInterface.Interfaces.Dock;

namespace Cyclone.UserInterface.Interfaces;

public interface IChannelMaterialsViewModel : IToolViewModel, IPaneViewModel
{
    ObservableCollection<IChannelMaterialViewModel> Channels { get; }
}
