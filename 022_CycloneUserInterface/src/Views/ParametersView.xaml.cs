/*
 * Code-behind for a WPF user control that loads its XAML layout and hands a routed event on to the
 * bound view model's History method.
 */
using System.Windows;
using System.Windows.Controls;

using Cyclone.UserInterface.ViewModels;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for ParametersView.xaml
    /// </summary>
    public partial class ParametersView : UserControl
    {
        //--------------------------------------------------------------------------------
        public ParametersView()
        {
            this.InitializeComponent();
        }

        //--------------------------------------------------------------------------------
        private void OnGetHistory(object sender, RoutedEventArgs e)
        {
            // The handler acts only when the DataContext is a ParametersViewModel; with a null or
            // differently typed DataContext the event is ignored.
            if (!(this.DataContext is ParametersViewModel viewModel)) 
                return;
            viewModel.History();
        }
    }
}
