/*
 * Turns a bool array into a bindable list of labelled, selectable channel entries.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class SelectedChannelsViewModel : ViewModelBase
    {
        /// <summary>
        /// Labels are zero-based: an array of three gives "Channel 0" through "Channel 2".
        /// </summary>
        public SelectedChannelsViewModel(bool[] selectedChannels) : base(nameof(SelectedChannelsViewModel))
        {
            SelectedChannels = new ObservableCollection<SelectChannelViewModel>();
            for(int i =0; i < selectedChannels.Length; i++)
            {
                SelectedChannels.Add(new SelectChannelViewModel($"Channel {i}", selectedChannels[i]));
            }
        }
        
        public ObservableCollection<SelectChannelViewModel> SelectedChannels { get; }
    }

    public class SelectChannelViewModel : ViewModelBase
    {
        private bool _selected;

        public SelectChannelViewModel(string label, bool selected) : 
            base(nameof(SelectChannelViewModel))
        {
            Label = label;
            // The initial value is copied from the array, so later changes to Selected do not
            // write back to it.
            _selected = selected;
        }

        public string Label { get; }

        public bool Selected
        {
            get => _selected;
            set
            {
                // Notifies on every assignment, including unchanged values.
                _selected = value;
                NotifyPropertyChanged();
            }
        }
    }
}
