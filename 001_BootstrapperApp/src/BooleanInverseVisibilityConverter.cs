/*
 * Converts a bound boolean to Visibility the inverse way for WPF bindings: false shows the
 * element, true collapses it, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BootstrapperApp
{
    [ValueConversion(typeof (bool), typeof (Visibility))]
    public class BooleanInverseVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Any target type other than Visibility is rejected with an exception.
            if (targetType != typeof (Visibility))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }
            // The unboxing cast throws for null or a non-bool value.
            bool val = (bool) value;
            return val == false ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
