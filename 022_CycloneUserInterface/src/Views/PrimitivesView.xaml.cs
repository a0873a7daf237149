/*
 * Code-behind for a WPF user control; the constructor runs InitializeComponent, which creates the
 * layout its XAML file describes.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for PrimitivesView.xaml
    /// </summary>
    public partial class PrimitivesView : UserControl
    {
        //--------------------------------------------------------------------------------
        public PrimitivesView()
        {
            this.InitializeComponent();
        }
    }
}
