using Cyclone.UserInterface.ViewModels.Logical;
using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for ParameterActionView.xaml
    /// </summary>
    public partial class ParameterActionView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ParameterActionView()
        {
            InitializeComponent();
        }

        #region Methods
        /// <summary>
        /// Event handler for Selected Item Changed event
        /// </summary>
        /// <param name="sender">Reference to the calleer</param>
        /// <param name="e">Routed Property Changed Event Args</param>
        private void SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The selection is forwarded only when the DataContext is a ParameterActionViewModel;
            // otherwise the event is ignored.
            if (this.DataContext is ParameterActionViewModel viewModel)
            {
                // Nodes that are not StatusItem, and a null NewValue from a cleared selection,
                // leave SelectedTreeStatusItem at its previous value.
                if (e.NewValue is StatusItem)
                {
                    StatusItem statusItem = e.NewValue as StatusItem;
                    // Copies the tree selection into the view model because it is not forwarded
                    // through a binding.
                    viewModel.SelectedTreeStatusItem = statusItem;
                }
            }
        }

        /// <summary>
        /// Event handler for tab Selection Changed event
        /// </summary>
        /// <param name="sender">Reference to the calleer</param>
        /// <param name="e">Argumenbts associated with the event</param>
        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Add and Delete act on the rule rows only while the Status tab is selected.
            if (this.DataContext is ParameterActionViewModel viewModel)
                viewModel.IsStatusSelected = ((TabControl)sender).SelectedIndex == 0;
        }
        #endregion
        #endregion
    }
}
