using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for RunPrintJobView.xaml
    /// </summary>
    public partial class RunPrintJobView : UserControl
    {
        public RunPrintJobView()
        {
            this.InitializeComponent();
        }
    }
}
