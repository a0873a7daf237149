/*
 * Code-behind for a WPF user control whose constructor loads its XAML content.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BitCheckHeadboardConnectionToMainboardView.xaml
    /// </summary>
    public partial class BitCheckHeadboardConnectionToMainboardView : UserControl
    {
        public BitCheckHeadboardConnectionToMainboardView()
        {
            // InitializeComponent creates the XAML-declared elements, so it must run before any
            // code touches them.
            this.InitializeComponent();
        }
    }
}
