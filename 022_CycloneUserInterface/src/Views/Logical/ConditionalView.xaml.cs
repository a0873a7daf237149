using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for ConditionalView.xaml
    /// </summary>
    public partial class ConditionalView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; behaviour comes from the bound DataContext.
        /// </summary>
        public ConditionalView()
        {
            InitializeComponent();
        }
    }
}
