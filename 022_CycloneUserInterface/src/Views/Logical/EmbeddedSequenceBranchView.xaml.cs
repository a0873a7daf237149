/*
 * Code-behind for a WPF user control whose layout and bindings are all declared in XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for EmbeddedSequenceBranchView.xaml
    /// </summary>
    public partial class EmbeddedSequenceBranchView : UserControl
    {
        public EmbeddedSequenceBranchView()
        {
            // Named elements from the markup stay null until this call returns.
            InitializeComponent();
        }
    }
}
