/*
 * WPF dialog window that can be closed from any thread.
 */
using System;
using System.Windows;

namespace BootstrapperApp
{
    /// <summary>
    /// Interaction logic for MessageBox.xaml
    /// </summary>
    public partial class MessageBox : Window
    {
        public MessageBox()
        {
            InitializeComponent();
        }

        public void CloseThreadSafe()
        {
            // Off the UI thread, Close is run synchronously through the dispatcher, since a WPF
            // window may only be touched by its own thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(Close));
            }
            else {
                Close();
            }
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
