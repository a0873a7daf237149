// Stands in for the Extended WPF Toolkit's DropDownButton: a toggle button that opens DropDownContent in a popup.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsPrefix("http://schemas.xceed.com/wpf/xaml/toolkit", "xctk")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A button showing Content; a click opens DropDownContent below it until IsOpen turns false or the popup loses focus.</summary>
    public class DropDownButton : ContentControl
    {
        /// <summary>
        /// Builds its template in code: a ToggleButton and a Popup showing DropDownContent, both
        /// bound two-way to IsOpen.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(DropDownButton));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(DropDownButton),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public DropDownButton()
        {
            var isOpen = new Binding(nameof(IsOpen)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay };
            var button = new FrameworkElementFactory(typeof(ToggleButton));
            button.SetValue(ContentProperty, new TemplateBindingExtension(ContentProperty));
            button.SetBinding(ToggleButton.IsCheckedProperty, isOpen);
            var popup = new FrameworkElementFactory(typeof(Popup));
            popup.SetValue(Popup.StaysOpenProperty, false);
            popup.SetBinding(Popup.IsOpenProperty, isOpen);
            popup.SetBinding(Popup.ChildProperty, new Binding(nameof(DropDownContent)) { RelativeSource = RelativeSource.TemplatedParent });
            var grid = new FrameworkElementFactory(typeof(Grid));
            grid.AppendChild(button);
            grid.AppendChild(popup);
            // This local template outranks any Style's Template setter; the toolkit control
            // instead gets its template from its theme style.
            Template = new ControlTemplate(typeof(DropDownButton)) { VisualTree = grid };
        }

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }
    }
}
