/*
 * Code-behind for a selection view defined in XAML; the constructor only loads that markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for SelectPrintheadsView.xaml
    /// </summary>
    public partial class SelectPrintheadsView : UserControl
    {
        public SelectPrintheadsView()
        {
            InitializeComponent();
        }
    }
}
