/*
 * Connects the dock manager to the view model's layout commands. On load, the dock manager itself
 * is passed to the load command; on closing, the current layout is serialized to an XML string and
 * passed to the save command. Without an IAppViewModel DataContext, neither happens.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using Cyclone.UserInterface.Interfaces;
using Xceed.Wpf.AvalonDock.Layout.Serialization;

namespace Cyclone.UserInterface
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as IAppViewModel)?.DockLayoutViewModel.LoadLayoutCommand.Execute(dockManager);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            var writer = new StringWriter();
            new XmlLayoutSerializer(dockManager).Serialize(writer);
            (DataContext as IAppViewModel)?.DockLayoutViewModel.SaveLayoutCommand.Execute(writer.ToString());
        }
    }
}
