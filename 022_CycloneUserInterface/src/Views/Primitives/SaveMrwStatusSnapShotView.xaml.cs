/*
 * WPF UserControl code-behind; its only member is a constructor that loads the paired XAML layout
 * by calling InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SaveMrwStatusSnapShotView.xaml
    /// </summary>
    public partial class SaveMrwStatusSnapShotView : UserControl
    {
        public SaveMrwStatusSnapShotView()
        {
            this.InitializeComponent();
        }
    }
}
