/*
 * Turns a list of labels into selectable items in SelectedItems. Each label becomes one item that
 * starts unselected, kept in input order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class MultiSelectableListViewModel : ViewModelBase
    {
        public MultiSelectableListViewModel(IList<string> loopFromListSelectionItems) : base("MultiSelectableListViewModel")
        {
            SelectedItems = new ObservableCollection<SelectLoopFromListItemViewModel>();
            // Count() on an IList reads its Count; a null list throws here.
            for (int i = 0; i < loopFromListSelectionItems.Count(); i++)
            {
              SelectedItems.Add(new SelectLoopFromListItemViewModel(loopFromListSelectionItems[i],false));
            }
        }


        public ObservableCollection<SelectLoopFromListItemViewModel> SelectedItems { get; }

    }

    public class SelectLoopFromListItemViewModel : ViewModelBase
    {
        private bool _selected;
        public SelectLoopFromListItemViewModel(string label, bool selected) : base("SelectLoopFromListItemViewModel")
        {
            Label = label;
            _selected = selected;
        }

        public string Label { get; }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Notifies on every assignment, including one that repeats the current value.
                _selected = value;
                NotifyPropertyChanged();
            }
        }
    }
}
