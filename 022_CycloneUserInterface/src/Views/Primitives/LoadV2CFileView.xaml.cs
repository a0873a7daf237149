using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for LoadV2CFileView.xaml
    /// </summary>
    public partial class LoadV2CFileView : UserControl
    {
        public LoadV2CFileView()
        {
            this.InitializeComponent();
        }
    }
}
