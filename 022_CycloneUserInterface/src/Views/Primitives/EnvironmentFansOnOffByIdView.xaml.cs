/*
 * Code-behind for a WPF UserControl whose layout is in XAML; the constructor calls
 * InitializeComponent, the generated method that loads that markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for EnvironmentFansOnOffByIdView.xaml
    /// </summary>
    public partial class EnvironmentFansOnOffByIdView : UserControl
    {
        public EnvironmentFansOnOffByIdView()
        {
            this.InitializeComponent();
        }
    }
}
