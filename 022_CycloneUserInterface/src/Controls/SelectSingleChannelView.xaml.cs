/*
 * Code-behind for a view laid out in XAML, with a constructor whose only job is loading that
 * markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for SelectSingleChannelView.xaml
    /// </summary>
    public partial class SelectSingleChannelView : UserControl
    {
        public SelectSingleChannelView()
        {
            InitializeComponent();
        }
    }
}
