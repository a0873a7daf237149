using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetBitIdView.xaml
    /// </summary>
    public partial class SetBitIdView : UserControl
    {
        public SetBitIdView()
        {
            this.InitializeComponent();
        }
    }
}
