// Stands in for gong-wpf-dragdrop's DragDrop attached properties: drops go to DropHandler, else to the element's DataContext.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:gong-wpf-dragdrop", "GongSolutions.Wpf.DragDrop")]
[assembly: XmlnsPrefix("urn:gong-wpf-dragdrop", "dd")]

namespace GongSolutions.Wpf.DragDrop
{
    /// <summary>Attached properties that make an element a drop target (IsDragSource is kept for XAML and starts no drag).</summary>
    public static class DragDrop
    {
        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false));

        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDropTargetChanged));

        public static readonly DependencyProperty DropHandlerProperty =
            DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop));

        public static bool GetIsDragSource(UIElement element) => (bool)element.GetValue(IsDragSourceProperty);

        public static void SetIsDragSource(UIElement element, bool value) => element.SetValue(IsDragSourceProperty, value);

        public static bool GetIsDropTarget(UIElement element) => (bool)element.GetValue(IsDropTargetProperty);

        public static void SetIsDropTarget(UIElement element, bool value) => element.SetValue(IsDropTargetProperty, value);

        public static IDropTarget GetDropHandler(UIElement element) => (IDropTarget)element.GetValue(DropHandlerProperty);

        public static void SetDropHandler(UIElement element, IDropTarget value) => element.SetValue(DropHandlerProperty, value);

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.AllowDrop = (bool)e.NewValue;
            element.PreviewDragEnter -= OnDragOver;
            element.PreviewDragOver -= OnDragOver;
            element.PreviewDrop -= OnDrop;
            if ((bool)e.NewValue)
            {
                element.PreviewDragEnter += OnDragOver;
                element.PreviewDragOver += OnDragOver;
                element.PreviewDrop += OnDrop;
            }
        }

        private static void OnDragOver(object sender, DragEventArgs e) => Handle(sender, e, (target, info) => target.DragOver(info));

        private static void OnDrop(object sender, DragEventArgs e) => Handle(sender, e, (target, info) => target.Drop(info));

        private static void Handle(object sender, DragEventArgs e, Action<IDropTarget, IDropInfo> call)
        {
            var element = (UIElement)sender;
            var handler = GetDropHandler(element) ?? (element as FrameworkElement)?.DataContext as IDropTarget;
            if (handler == null)
            {
                return;
            }

            var info = new DropInfo(e);
            call(handler, info);
            e.Effects = info.Effects;
            e.Handled = true;
        }

        private class DropInfo : IDropInfo
        {
            public DropInfo(DragEventArgs e)
            {
                Data = e.Data;
            }

            public object Data { get; }

            public DragDropEffects Effects { get; set; } = DragDropEffects.None;
        }
    }
}
