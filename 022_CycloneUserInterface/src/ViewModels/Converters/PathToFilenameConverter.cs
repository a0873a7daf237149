/*
 * Turns a path string into its last segment after the final backslash for display, e.g.
 * "logs\run\job.txt" becomes "job.txt". Null, empty or backslash-free strings come back unchanged,
 * and ConvertBack always throws NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace Cyclone.UserInterface.ViewModels.Converters
{
    public class PathToFilenameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string value makes this cast throw.
            string path = (string)value;
            if (!String.IsNullOrEmpty(path))
            {
                var lastPos = path.LastIndexOf('\\');
                if (lastPos != -1)
                {
                    return path.Substring(lastPos + 1);
                }
            }

            return path;            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
