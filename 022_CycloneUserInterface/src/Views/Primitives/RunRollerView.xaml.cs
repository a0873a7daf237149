using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for RunRollerView.xaml
    /// </summary>
    public partial class RunRollerView : UserControl
    {
        public RunRollerView()
        {
            this.InitializeComponent();
        }
    }
}
