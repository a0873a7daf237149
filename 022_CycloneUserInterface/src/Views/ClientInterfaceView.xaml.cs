/*
 * Code-behind for the client interface view; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for ClientInterfaceView.xaml
    /// </summary>
    public partial class ClientInterfaceView : UserControl
    {
        public ClientInterfaceView()
        {
            InitializeComponent();
        }
    }
}
