/*
 * Code-behind for a WPF UserControl with no logic in this part; the constructor loads the
 * XAML-declared layout by calling the generated InitializeComponent method.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ReadWritePrintheadDataView.xaml
    /// </summary>
    public partial class ReadWritePrintheadDataView : UserControl
    {
        public ReadWritePrintheadDataView()
        {
            this.InitializeComponent();
        }
    }
}
