/*
 * Maps a bound string to a replacement value through one of two fixed lookup tables, and the
 * binding's ConverterParameter picks which table applies. Each table compares the input to its
 * entries in order and returns the paired result of the first match. Several results appear in
 * both tables, so different inputs can map to the same output. Anything unmatched comes back
 * unchanged.
 */
using System.Globalization;

namespace PluginDesigner.Converters
{
    public class ETypeConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            string etype = value as string;

            if (etype != null)
            {
                // The parameter is cast to string, so only a string parameter, or null, can select
                // a table.
                if ((string)parameter == a.bn.짻짟())
                {
                    if (etype == a.bn.짳짿())
                        return a.bn.짳쩂();
                    else if (etype == a.bn.짳쨐())
                        return a.bn.짳쨬();
                    else if (etype == a.bn.짳쨙())
                        return a.bn.짳집();
                    else if (etype == a.bn.짳쨹())
                        return a.bn.짳쨏();
                    else if (etype == a.bn.짳쩄())
                        return a.bn.짳쨠();
                    else if (etype == a.bn.짳짯())
                        return a.bn.짻징();
                }

                // These checks run only when the first table had no match for the input.
                if ((string)parameter == a.bn.짻짺())
                {
                    if (etype == a.bn.짳짆())
                        return a.bn.짳쩂();
                    else if (etype == a.bn.짳짠())
                        return a.bn.짳쨬();
                    else if (etype == a.bn.짳쨓())
                        return a.bn.짳집();
                    else if (etype == a.bn.짳쨌())
                        return a.bn.짻짼();
                }

                // The input string is returned untouched when the parameter selects neither table
                // or the selected table has no matching entry.
                return value;
            }

            // A non-string value is returned as is.
            return value;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
