/*
 * Turns an array of selection flags into an observable list of printhead entries, one per element
 * and labelled by index. For example, {true, false} gives "Head 0" selected and "Head 1" not
 * selected.
 */
using System.Collections.ObjectModel;

namespace Cyclone.UserInterface.ViewModels
{
    public class SelectedPrintheadsViewModel : ViewModelBase
    {
        //---------------------------------------
        public SelectedPrintheadsViewModel(bool[] selectedPrintheads)
          : base("SelectedPrintheadsViewModel")
        {
          SelectedPrintheads = new ObservableCollection<SelectPrintheadViewModel>();
          // An empty array yields an empty collection, and a null array throws when Length is
          // read.
          for (var i = 0; i < selectedPrintheads.Length; i++)
          {
            SelectedPrintheads.Add(new SelectPrintheadViewModel($"Head {i}", selectedPrintheads[i]));
          }
        }
        //---------------------------------------
        public ObservableCollection<SelectPrintheadViewModel> SelectedPrintheads { get; }
        //---------------------------------------
    }
}
