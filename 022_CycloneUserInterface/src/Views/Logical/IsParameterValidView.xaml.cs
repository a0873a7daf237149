using Cyclone.UserInterface.ViewModels.Logical;
using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for IsParameterValidView.xaml
    /// </summary>
    public partial class IsParameterValidView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public IsParameterValidView()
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
            // Only an IsParameterValidViewModel DataContext receives the selection; any other
            // type, or none, makes this handler do nothing.
            if (this.DataContext is IsParameterValidViewModel viewModel)
            {
                // Only ParameterTypeViewModel nodes are accepted; other node types and a cleared
                // selection (null) keep the last chosen item.
                if (e.NewValue is ParameterTypeViewModel)
                {
                    ParameterTypeViewModel parameterTypeViewModel = e.NewValue as ParameterTypeViewModel;
                    // The tree selection is copied into the view model here because it is not
                    // forwarded through a binding.
                    viewModel.SelectedTreeItem = parameterTypeViewModel;
                }
            }
        }
        #endregion
        #endregion
    }
}
