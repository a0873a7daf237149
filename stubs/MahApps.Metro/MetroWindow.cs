// Stands in for MahApps.Metro's MetroWindow: a plain WPF window without the Metro chrome.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
[assembly: XmlnsPrefix("http://metro.mahapps.com/winfx/xaml/controls", "mah")]

namespace MahApps.Metro.Controls
{
    /// <summary>The themed application window.</summary>
    public class MetroWindow : Window
    {
    }
}
