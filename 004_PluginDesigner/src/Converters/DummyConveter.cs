/*
 * Binding converter that removes whitespace from a string value; null converts to null, and
 * converting back always returns null, so nothing flows back to the source.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace PluginDesigner.Converters
{
    public class DummyConveter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value != null)
            {
                var dummy = value as string;

                // char.IsWhiteSpace covers spaces, tabs and line breaks, so "a b\tc" gives "abc".
                var dummy2 = new string(dummy.Where(c => !char.IsWhiteSpace(c)).ToArray());

                return dummy2;
            }
            else
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
