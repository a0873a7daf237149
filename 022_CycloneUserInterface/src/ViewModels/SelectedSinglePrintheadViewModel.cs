/*
 * Offers a fixed list of three printhead names for binding, together with the index of the chosen
 * one. The index starts at 0, which is "Head 0". Setting the same index again raises no
 * notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyclone.UserInterface.ViewModels
{
  public class SelectedSinglePrintheadViewModel : ViewModelBase
  {
    //---------------------------------------
    private int _selectedPrintheadIndex;
    //---------------------------------------
    public SelectedSinglePrintheadViewModel()
      : base("SelectedSinglePrintheadViewModel")
    {
      AvailablePrintheads = new ObservableCollection<string>(new List<string>() { "Head 0", "Head 1", "Head 2" });
    }
    //---------------------------------------
    public ObservableCollection<string> AvailablePrintheads { get; private set; }
    //---------------------------------------
    public int SelectedPrintheadIndex
    {
      get
      {
        return (_selectedPrintheadIndex);
      }
      set
      {
        // The value is stored as given. It is not compared against the number of entries in
        // AvailablePrintheads.
        if (value == _selectedPrintheadIndex) return;
        _selectedPrintheadIndex = value;
        NotifyPropertyChanged("", "SelectedPrintheadIndex");
      }
    }
    //---------------------------------------
  }
}
