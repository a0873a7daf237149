using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for FileExistsView.xaml
    /// </summary>
    public partial class FileExistsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FileExistsView()
        {
            // Builds the XAML content so its bindings can attach to the DataContext.
            InitializeComponent();
        }
        #endregion
    }
}
