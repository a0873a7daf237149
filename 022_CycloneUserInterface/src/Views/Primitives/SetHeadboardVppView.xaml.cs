/*
 * Code-behind for a WPF user control whose layout lives in XAML; the constructor calls
 * InitializeComponent to load it.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetHeadboardVppView.xaml
    /// </summary>
    public partial class SetHeadboardVppView : UserControl
    {
        public SetHeadboardVppView()
        {
            this.InitializeComponent();
        }
    }
}
