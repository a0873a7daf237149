// Stands in for AvalonDock's DockingManager: the documents and then the tool panes are shown as the tabs of one TabControl.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Controls")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]
[assembly: XmlnsPrefix("http://schemas.xceed.com/wpf/xaml/avalondock", "xcad")]

namespace Xceed.Wpf.AvalonDock
{
    /// <summary>
    /// Hosts the view models of DocumentsSource and AnchorablesSource, one tab each, drawn by LayoutItemTemplateSelector
    /// (or by implicit data templates); the selected tab's view model is ActiveContent.
    /// </summary>
    public class DockingManager : Control
    {
        public static readonly DependencyProperty DocumentsSourceProperty =
            DependencyProperty.Register(nameof(DocumentsSource), typeof(IEnumerable), typeof(DockingManager), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty AnchorablesSourceProperty =
            DependencyProperty.Register(nameof(AnchorablesSource), typeof(IEnumerable), typeof(DockingManager), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty ActiveContentProperty =
            DependencyProperty.Register(nameof(ActiveContent), typeof(object), typeof(DockingManager),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnActiveContentChanged));

        public static readonly DependencyProperty LayoutItemTemplateSelectorProperty =
            DependencyProperty.Register(nameof(LayoutItemTemplateSelector), typeof(DataTemplateSelector), typeof(DockingManager), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty LayoutItemContainerStyleProperty =
            DependencyProperty.Register(nameof(LayoutItemContainerStyle), typeof(Style), typeof(DockingManager), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty LayoutItemContainerStyleSelectorProperty =
            DependencyProperty.Register(nameof(LayoutItemContainerStyleSelector), typeof(StyleSelector), typeof(DockingManager), new PropertyMetadata(null, OnSourceChanged));

        private readonly TabControl _tabs = new TabControl();
        private bool _rebuilding;

        public DockingManager()
        {
            _tabs.SelectionChanged += OnTabsSelectionChanged;
            AddVisualChild(_tabs);
            AddLogicalChild(_tabs);
        }

        public IEnumerable DocumentsSource
        {
            get => (IEnumerable)GetValue(DocumentsSourceProperty);
            set => SetValue(DocumentsSourceProperty, value);
        }

        public IEnumerable AnchorablesSource
        {
            get => (IEnumerable)GetValue(AnchorablesSourceProperty);
            set => SetValue(AnchorablesSourceProperty, value);
        }

        public object ActiveContent
        {
            get => GetValue(ActiveContentProperty);
            set => SetValue(ActiveContentProperty, value);
        }

        public DataTemplateSelector LayoutItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(LayoutItemTemplateSelectorProperty);
            set => SetValue(LayoutItemTemplateSelectorProperty, value);
        }

        public Style LayoutItemContainerStyle
        {
            get => (Style)GetValue(LayoutItemContainerStyleProperty);
            set => SetValue(LayoutItemContainerStyleProperty, value);
        }

        public StyleSelector LayoutItemContainerStyleSelector
        {
            get => (StyleSelector)GetValue(LayoutItemContainerStyleSelectorProperty);
            set => SetValue(LayoutItemContainerStyleSelectorProperty, value);
        }

        public LayoutRoot Layout { get; } = new LayoutRoot();

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => _tabs;

        protected override Size MeasureOverride(Size constraint)
        {
            _tabs.Measure(constraint);
            return _tabs.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _tabs.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var manager = (DockingManager)d;
            if (e.OldValue is INotifyCollectionChanged oldSource)
            {
                oldSource.CollectionChanged -= manager.OnSourceCollectionChanged;
            }

            if (e.NewValue is INotifyCollectionChanged newSource)
            {
                newSource.CollectionChanged += manager.OnSourceCollectionChanged;
            }

            manager.Rebuild();
        }

        private static void OnActiveContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DockingManager)d).Select(e.NewValue);
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        /// <summary>
        /// Every change to either source, or to the template or style properties, discards and
        /// recreates all tabs in this stub, unlike AvalonDock, which adds and removes only the
        /// changed items.
        /// </summary>
        private void Rebuild()
        {
            _rebuilding = true;
            _tabs.Items.Clear();
            Layout.Contents.Clear();
            foreach (var content in (DocumentsSource ?? new object[0]).Cast<object>())
            {
                Add(new LayoutDocumentItem(), new LayoutDocument(), content);
            }

            foreach (var content in (AnchorablesSource ?? new object[0]).Cast<object>())
            {
                Add(new LayoutAnchorableItem(), new LayoutAnchorable(), content);
            }

            _rebuilding = false;
            Select(ActiveContent);
            UpdateSelection();
        }

        private void Select(object content)
        {
            var tab = _tabs.Items.Cast<TabItem>().FirstOrDefault(t => t.Content == content);
            if (tab != null)
            {
                _tabs.SelectedItem = tab;
            }
        }

        private void Add(LayoutItem item, LayoutContent model, object content)
        {
            model.Content = content;
            Layout.Contents.Add(model);
            item.Attach(model, LayoutItemContainerStyle ?? LayoutItemContainerStyleSelector?.SelectStyle(content, item));

            var title = new TextBlock();
            title.SetBinding(TextBlock.TextProperty, new Binding(nameof(LayoutItem.Title)) { Source = item });
            var close = new Button { Content = "\u00D7", Margin = new Thickness(4, 0, 0, 0) };
            close.SetBinding(Button.CommandProperty, new Binding(nameof(LayoutItem.CloseCommand)) { Source = item });
            close.SetBinding(VisibilityProperty, new Binding(nameof(LayoutItem.CanClose)) { Source = item, Converter = new BooleanToVisibilityConverter() });
            var header = new StackPanel { Orientation = Orientation.Horizontal, Children = { title, close } };

            var tab = new TabItem { Header = header, Content = content, ContentTemplateSelector = LayoutItemTemplateSelector, Tag = item };
            tab.SetBinding(VisibilityProperty, new Binding(nameof(Visibility)) { Source = item });
            _tabs.Items.Add(tab);
        }

        private void OnTabsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == _tabs && !_rebuilding)
            {
                UpdateSelection();
            }
        }

        private void UpdateSelection()
        {
            foreach (TabItem tab in _tabs.Items)
            {
                var item = (LayoutItem)tab.Tag;
                // The selected tab is both selected and active in this stub, unlike AvalonDock,
                // where IsSelected is kept per pane and IsActive follows focus, so several items
                // can be selected at once.
                item.IsSelected = item.IsActive = tab == _tabs.SelectedItem;
            }

            ActiveContent = (_tabs.SelectedItem as TabItem)?.Content;
        }
    }
}
