using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for FreezeWasteView.xaml
    /// </summary>
    public partial class FreezeWasteView : UserControl
    {
        public FreezeWasteView()
        {
            this.InitializeComponent();
        }
    }
}
