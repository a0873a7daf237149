/*
 * Code-behind for a WPF user control whose content is defined in XAML and loaded by
 * InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetBlockAutofillView.xaml
    /// </summary>
    public partial class SetBlockAutofillView : UserControl
    {
        public SetBlockAutofillView()
        {
            this.InitializeComponent();
        }
    }
}
