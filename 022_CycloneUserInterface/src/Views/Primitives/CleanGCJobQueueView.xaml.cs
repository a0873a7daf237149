/*
 * Code-behind for a XAML-defined WPF UserControl; the constructor calls InitializeComponent so the
 * declared elements exist once construction finishes.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CleanGCJobQueueView.xaml
    /// </summary>
    public partial class CleanGCJobQueueView : UserControl
    {
        public CleanGCJobQueueView()
        {
            this.InitializeComponent();
        }
    }
}
