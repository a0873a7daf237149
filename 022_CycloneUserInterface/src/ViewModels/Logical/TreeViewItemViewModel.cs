/*
 * The base class for tree-view nodes holds a parent link, an observable child collection and
 * expansion and selection flags that raise change notifications. A null parent marks a root.
 * Setting IsExpanded to true expands every ancestor up to the root.
 */
using System.Collections.ObjectModel;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class TreeViewItemViewModel : ModelBase
    {
        #region Data

        private readonly ObservableCollection<TreeViewItemViewModel> _children;
        private readonly TreeViewItemViewModel _parent;

        private bool _isExpanded;
        private bool _isSelected;

        #endregion // Data

        #region Constructors

        protected TreeViewItemViewModel(TreeViewItemViewModel parent)
        {
            _parent = parent;

            // The children collection is created once and never replaced. Subclasses fill it
            // through Children.
            _children = new ObservableCollection<TreeViewItemViewModel>();
        }

        #endregion // Constructors

        #region Presentation Members

        #region Children

        public ObservableCollection<TreeViewItemViewModel> Children => _children;

        #endregion // Children

        #region IsExpanded

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // The notification fires only when the value actually changes.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    NotifyPropertyChanged("", nameof(IsExpanded));
                }

                // Expand all the way up to the root.
                if (_isExpanded && _parent != null)
                    _parent.IsExpanded = true;
            }
        }

        #endregion // IsExpanded

        #region IsSelected

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Unlike IsExpanded, selection has no effect on the parent or the children.
                if (value != _isSelected)
                {
                    _isSelected = value;
                    NotifyPropertyChanged("", nameof(IsSelected));
                }
            }
        }

        #endregion // IsSelected

        #region Parent

        public TreeViewItemViewModel Parent => _parent;

        #endregion // Parent

        #endregion // Presentation Members      
    }
}
