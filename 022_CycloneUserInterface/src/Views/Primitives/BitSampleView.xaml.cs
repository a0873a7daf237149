using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BitSampleView.xaml
    /// </summary>
    public partial class BitSampleView : UserControl
    {
        public BitSampleView()
        {
            // Builds the controls from the XAML; sample values come through bindings.
            this.InitializeComponent();
        }
    }
}
