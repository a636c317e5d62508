/*
 * Binding converter that turns a path string into a BitmapImage when the target property expects
 * an ImageSource, and hands every other value or target type through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;

namespace PluginDesigner.Converters
{
    public class ImageToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(ImageSource))
            {
                if (value is string)
                {
                    var path = (string)value;
                    // RelativeOrAbsolute accepts both absolute and relative paths without the
                    // caller choosing a kind.
                    return new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
                }
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(ImageSource))
            {
                if (value is BitmapImage)
                {
                    var image = (BitmapImage)value;
                    return (string)value;
                }
            }

            // Values that are not BitmapImages, or targets other than ImageSource, come back
            // unchanged.
            return value;
        }
    }
}
