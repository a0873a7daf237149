/*
 * Offers a fixed list of six channel names for binding, together with the index of the chosen one.
 * The index starts at 0, which is "Channel 0". Setting the same index again raises no
 * notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyclone.UserInterface.ViewModels
{
  public class SelectedSingleChannelViewModel : ViewModelBase
  {
    //---------------------------------------
    private int _selectedChannelIndex;
    //---------------------------------------
    public SelectedSingleChannelViewModel()
      : base("SelectedSingleChannelViewModel")
    {
      AvailableChannels = new ObservableCollection<string>(new List<string>() { "Channel 0", "Channel 1", "Channel 2", "Channel 3", "Channel 4", "Channel 5" });
    }
    //---------------------------------------
    public ObservableCollection<string> AvailableChannels { get; private set; }
    //---------------------------------------
    public int SelectedChannelIndex
    {
      get
      {
        return (_selectedChannelIndex);
      }
      set
      {
        // The value is stored as given. It is not compared against the number of entries in
        // AvailableChannels.
        if (value == _selectedChannelIndex) return;
        _selectedChannelIndex = value;
        NotifyPropertyChanged("", "SelectedChannelIndex");
      }
    }
    //---------------------------------------
  }
}
