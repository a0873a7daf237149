/*
 * Wraps a list of string options together with a current selection for binding.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class SelectableListViewModel : ModelBase
    {
        private string _selection;
        
        public SelectableListViewModel(IList<string> selctionOptions)
        {
            // The options are copied into a new collection; on an empty list the selection starts
            // as null, otherwise as the first option.
            SelectionOptions = new ObservableCollection<string>(selctionOptions);
            Selection = SelectionOptions.Count > 0 ? SelectionOptions.First() : null;
        }
        
        public ObservableCollection<string> SelectionOptions { get; set; }

        public string Selection
        {
            get => _selection;
            // Notifies on every assignment, including unchanged values.
            set { _selection = value; NotifyPropertyChanged(); }
        }
    }
}
