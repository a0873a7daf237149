/*
 * Attached property that lets a view model close a dialog by binding a bool? to DialogResult. The
 * change callback copies the new value to Window.DialogResult.
 */
using System.Windows;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dialog
{
    public static class DialogCloser
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached(
                "DialogResult",
                typeof(bool?),
                typeof(DialogCloser),
                new PropertyMetadata(DialogResultChanged));

        /// <summary>
        /// WPF calls this only when the value actually changes, so setting the same value twice has
        /// no effect.
        /// </summary>
        private static void DialogResultChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // A change on any element that is not a Window is ignored.
            var window = d as Window;

            if (window != null)
                window.DialogResult = e.NewValue as bool?;
        }

        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }
    }
}
