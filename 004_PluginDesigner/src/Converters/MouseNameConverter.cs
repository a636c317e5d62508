using System.Globalization;

namespace PluginDesigner.Converters
{
    /// <summary>
    /// Used for converting mouse key names from their weird, convulted format, to the format used in the games
    /// </summary>
    public class MouseNameConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Null stays null so the binding shows nothing instead of a label.
            if (value != null)
            {
                //bam! just grab the value
                string inKey = value as string;
                // A non-string value becomes null here, and UglytoPretty then returns null because
                // it matches none of the names.
                inKey = UglytoPretty(inKey);
                return inKey;
            }

            return null;
        }

        /// <summary>
        /// Converts any mouse key names in the list back to the convoluted format, for saving
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                //bam! just grab the value
                string inKey = value as string;
                inKey = PrettytoUgly(inKey);
                return inKey;
            }

            return null;
        }

        /// <summary>
        /// Only three stored names are mapped; any other string comes back unchanged, so ordinary
        /// key names pass through.
        /// </summary>
        public string UglytoPretty(string daKey)
        {
            if (daKey == a.bn.쩃짢())
                return a.bn.짻쨏();
            else if (daKey == a.bn.쩃쨊())
                return a.bn.짻쨱();
            else if (daKey == a.bn.쩃쨤())
                return a.bn.짻짧();
            else
                return daKey;
        }

        /// <summary>
        /// Must stay the exact reverse of UglytoPretty, or a label shown in the list would save as
        /// a different name than was loaded.
        /// </summary>
        public string PrettytoUgly(string daKey)
        {
            if (daKey == a.bn.짻쨏())
                return a.bn.쩃짢();
            else if (daKey == a.bn.짻쨱())
                return a.bn.쩃쨊();
            else if (daKey == a.bn.짻짧())
                return a.bn.쩃쨤();
            else
                return daKey;
        }
    }
}
