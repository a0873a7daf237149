using Cyclone.UserInterface.ViewModels.Logical;
using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for GenericTrueFalseView.xaml
    /// </summary>
    public partial class GenericTrueFalseView : UserControl
    {
        #region Construtor
        /// <summary>
        /// Constructor
        /// </summary>
        public GenericTrueFalseView()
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
            // The handler only acts when the DataContext is a GenericTrueFalseViewModel; with any
            // other or a null DataContext the selection is ignored.
            if (this.DataContext is GenericTrueFalseViewModel viewModel)
            {
                // Tree nodes that are not LogicalItem, including a null NewValue when the
                // selection clears, leave the previous SelectedTreeItem unchanged.
                if (e.NewValue is LogicalItem)
                {
                    LogicalItem logicalItem = e.NewValue as LogicalItem;
                    // The tree selection is pushed into the view model here because it is not
                    // forwarded through a binding.
                    viewModel.SelectedTreeItem = logicalItem;
                }
            }
        }
        #endregion
        #endregion
    }
}
