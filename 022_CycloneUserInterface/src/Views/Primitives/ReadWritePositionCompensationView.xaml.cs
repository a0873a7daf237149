/*
 * WPF UserControl code-behind; the only code is a constructor that runs InitializeComponent, which
 * loads the matching XAML and wires its named elements.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ReadWritePositionCompensationView.xaml
    /// </summary>
    public partial class ReadWritePositionCompensationView : UserControl
    {
        public ReadWritePositionCompensationView()
        {
            this.InitializeComponent();
        }
    }
}
