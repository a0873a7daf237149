/*
 * WPF UserControl code-behind that adds no logic; constructing it loads the XAML-defined visual
 * tree through the generated InitializeComponent method.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SaveDataToZipFileView.xaml
    /// </summary>
    public partial class SaveDataToZipFileView : UserControl
    {
        public SaveDataToZipFileView()
        {
            this.InitializeComponent();
        }
    }
}
