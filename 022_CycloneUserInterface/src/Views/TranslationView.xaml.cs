using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for TranslationView.xaml
    /// </summary>
    public partial class TranslationView : UserControl
    {

        public TranslationView()
        {
            // Builds the controls from the XAML; entries come through bindings.
            this.InitializeComponent();
        }
    }
}
