using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for RecoverPrintJobView.xaml
    /// </summary>
    public partial class RecoverPrintJobView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public RecoverPrintJobView()
        {
            // Builds the XAML content; recovery settings come from the DataContext.
            InitializeComponent();
        }
        #endregion
    }
}
