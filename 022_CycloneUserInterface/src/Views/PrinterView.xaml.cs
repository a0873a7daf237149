using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for PrinterView.xaml
    /// </summary>
    public partial class PrinterView : UserControl
    {
        public PrinterView()
        {
            // Builds the controls from the XAML; all behaviour lives in the bound view model.
            this.InitializeComponent();
        }
    }
}
