using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for ExitLoopView.xaml
    /// </summary>
    public partial class ExitLoopView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ExitLoopView()
        {
            // Loads the XAML layout; the view has no handlers of its own.
            InitializeComponent();
        }
        #endregion
    }
}
