/*
 * WPF user control whose constructor only loads the XAML that defines its layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for EmbeddedSequenceView.xaml
    /// </summary>
    public partial class EmbeddedSequenceView : UserControl
    {
        public EmbeddedSequenceView()
        {
            // This must run before any code touches a named element.
            InitializeComponent();
        }
    }
}
