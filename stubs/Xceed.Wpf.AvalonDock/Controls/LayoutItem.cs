// Stands in for AvalonDock's LayoutItem containers, which carry the tab state that the item container style binds.
using System.Windows;
using System.Windows.Input;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock.Controls
{
    /// <summary>The container of one docked content; its DataContext is itself, so styles bind "Model.Title" and the like.</summary>
    public abstract class LayoutItem : FrameworkElement
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(LayoutItem), new PropertyMetadata(null, OnModelPropertyChanged));

        public static readonly DependencyProperty ContentIdProperty =
            DependencyProperty.Register(nameof(ContentId), typeof(string), typeof(LayoutItem), new PropertyMetadata(null, OnModelPropertyChanged));

        /// <summary>
        /// IsSelected and IsActive are not passed on to LayoutElement in this stub, unlike
        /// AvalonDock, which keeps them in step with the layout content.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(LayoutItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(LayoutItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty CanCloseProperty =
            DependencyProperty.Register(nameof(CanClose), typeof(bool), typeof(LayoutItem), new PropertyMetadata(true));

        /// <summary>
        /// This stub sets no default command, so the close button does nothing unless a style binds
        /// one, unlike AvalonDock, which falls back to a command that closes the content.
        /// </summary>
        public static readonly DependencyProperty CloseCommandProperty =
            DependencyProperty.Register(nameof(CloseCommand), typeof(ICommand), typeof(LayoutItem));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string ContentId
        {
            get => (string)GetValue(ContentIdProperty);
            set => SetValue(ContentIdProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public bool CanClose
        {
            get => (bool)GetValue(CanCloseProperty);
            set => SetValue(CanCloseProperty, value);
        }

        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        /// <summary>The view model shown.</summary>
        public object Model => LayoutElement.Content;

        public LayoutContent LayoutElement { get; private set; }

        internal void Attach(LayoutContent model, Style style)
        {
            LayoutElement = model;
            DataContext = this;
            Style = style;
        }

        private static void OnModelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (LayoutItem)d;
            if (item.LayoutElement != null)
            {
                item.LayoutElement.Title = item.Title;
                item.LayoutElement.ContentId = item.ContentId;
            }
        }
    }

    /// <summary>The container of a document.</summary>
    public class LayoutDocumentItem : LayoutItem
    {
    }

    /// <summary>The container of a tool pane.</summary>
    public class LayoutAnchorableItem : LayoutItem
    {
    }
}
