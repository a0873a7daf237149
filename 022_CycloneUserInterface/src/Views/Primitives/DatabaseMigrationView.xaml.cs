/*
 * Code-behind for a WPF UserControl that adds no logic; its constructor calls the generated
 * InitializeComponent to load the paired XAML layout.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for DatabaseMigrationView.xaml
    /// </summary>
    public partial class DatabaseMigrationView : UserControl
    {
        public DatabaseMigrationView()
        {
            this.InitializeComponent();
        }
    }
}
