using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Dock;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// Retrieves weighting and usage stats from MaterialManager and presents a
    /// ViewModel to the Views
    /// <seealso cref="Cyclone.MaterialManager"/>
    /// This holds onto the ChannelMaterial collection, and represents the data
    /// held within by the list, which is bound to in a view
    /// </summary>
    public class ChannelMaterialsViewModel : ToolViewModelBase, IChannelMaterialsViewModel
    {
        /// <summary>
        /// Construct an instance of ChannelMaterials view model
        /// </summary>
        /// <param name="materials">List of channel view models to use</param>
        public ChannelMaterialsViewModel(IEnumerable<IChannelMaterialViewModel> materials)
            : base("ChannelMaterialsViewModel", "ChannelMaterials", "Materials")
        {
            // An empty sequence is allowed and yields a pane with no channels.
            if (materials == null)
                throw new ArgumentNullException(nameof(materials));

            // The sequence is copied once at construction; later changes to the source are not
            // seen, and the view binds to this collection instead.
            Channels = new ObservableCollection<IChannelMaterialViewModel>(materials);
        }

        /// <summary>
        /// Observable collection of channel materials
        /// </summary>
        public ObservableCollection<IChannelMaterialViewModel> Channels { get; private set; }
    }
}
