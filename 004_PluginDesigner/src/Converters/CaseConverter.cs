/*
 * Converts a bound string's letter case for one-way WPF bindings, following the Case property,
 * which the constructor sets to upper case. Lower and upper map to ToLower and ToUpper, and Normal
 * passes the text through.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace PluginDesigner.Converters
{
    public class CaseConverter : System.Windows.Data.IValueConverter
    {
        public System.Windows.Controls.CharacterCasing Case { get; set; }

        public CaseConverter()
        {
            Case = CharacterCasing.Upper;
        }

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            string valString = value as string;

            if(valString != null)
            {
                switch (Case)
                {
                    case CharacterCasing.Lower:
                        return valString.ToLower();
                    case CharacterCasing.Normal:
                        return valString;
                    case CharacterCasing.Upper:
                        return valString.ToUpper();
                }

                // Reached only when Case holds a value outside the three named members, in which
                // case the text is returned as it is.
                return valString;
            }

            // A null or non-string value gives an empty string rather than null.
            return string.Empty;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way, so this binding must not write back to its source.
            throw new System.NotImplementedException();
        }
    }
}
