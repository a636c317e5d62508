/*
 * Maps raw input names held in bound data to short display labels for WPF data binding. Convert
 * reads the converter parameter to choose between two lookup tables, one for numbered joystick
 * buttons and one for controller buttons, then passes the value to that table's method. Both table
 * methods return unmatched names unchanged, so an unknown name is shown in raw form rather than
 * vanishing. A null value, or a parameter matching neither mode, gives null. ConvertBack returns
 * null in every case, so nothing is written back to the source through this converter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PluginDesigner.Converters
{
    /// <summary>
    /// Holds no fields, so each result depends only on the arguments of that call, and one instance
    /// can serve many bindings.
    /// </summary>
    public class JoyButtonConverter : IValueConverter
    {

        /// <summary>
        /// The parameter is compared by exact, case-sensitive string equality, so a binding must
        /// pass "JoystickString" or "XboxString" spelled exactly; the target type and culture are
        /// ignored. For example, value "JoyButton5" with parameter "JoystickString" returns "Button
        /// 5". The same value with parameter "XboxString" returns "JoyButton5" unchanged, because
        /// the controller table has no such case.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The explicit cast accepts a null parameter, which then matches neither branch. A
                // parameter of any non-string type makes the cast throw InvalidCastException
                // before any comparison runs.
                if ((string)parameter == "JoystickString")
                {
                    // The as-cast turns a non-string value into null instead of throwing. That
                    // null matches no switch case and falls to the default, which returns it, so
                    // such a value produces null.
                    string output = value as string;
                    output = JoystickUglytoPretty(output);
                    // The table result is returned as the converted value, and it may be the
                    // unchanged input when no case matched.
                    return output;
                }
                else if ((string)parameter == "XboxString")
                {
                    // Follows the same path as the joystick branch, differing only in which table
                    // is consulted.
                    string output = value as string;
                    output = XboxUglytoPretty(output);
                    return output;
                }
            }
            
            // Reached for a null value and for any parameter other than the two known modes, so
            // the binding target then receives null rather than the raw value.
            return null;
        }

        /// <summary>
        /// Returns null for every input. The null check below has an empty body, so the value,
        /// target type, parameter and culture have no effect on the result.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
               
            }
           
            return null;
        }

        /// <summary>
        /// Public, so it can also be called directly outside the binding path. Each case turns
        /// "JoyButtonN" into "Button N" for N from 0 to 127, which covers 128 buttons. Matching is
        /// exact: "joybutton5", "JoyButton05" or "JoyButton128" hit no case and come back
        /// unchanged.
        /// </summary>
        public string JoystickUglytoPretty(string daKey)
        {
            // A string switch compares by value using ordinal equality, so the result depends only
            // on the exact characters of daKey and not on the current culture.
            switch (daKey)
            {
                case "JoyButton0":
                    return "Button 0";
                case "JoyButton1":
                    return "Button 1";
                case "JoyButton2":
                    return "Button 2";
                case "JoyButton3":
                    return "Button 3";
                case "JoyButton4":
                    return "Button 4";
                case "JoyButton5":
                    return "Button 5";
                case "JoyButton6":
                    return "Button 6";
                case "JoyButton7":
                    return "Button 7";
                case "JoyButton8":
                    return "Button 8";
                case "JoyButton9":
                    return "Button 9";
                case "JoyButton10":
                    return "Button 10";
                case "JoyButton11":
                    return "Button 11";
                case "JoyButton12":
                    return "Button 12";
                case "JoyButton13":
                    return "Button 13";
                case "JoyButton14":
                    return "Button 14";
                case "JoyButton15":
                    return "Button 15";
                case "JoyButton16":
                    return "Button 16";
                case "JoyButton17":
                    return "Button 17";
                case "JoyButton18":
                    return "Button 18";
                case "JoyButton19":
                    return "Button 19";
                case "JoyButton20":
                    return "Button 20";
                case "JoyButton21":
                    return "Button 21";
                case "JoyButton22":
                    return "Button 22";
                case "JoyButton23":
                    return "Button 23";
                case "JoyButton24":
                    return "Button 24";
                case "JoyButton25":
                    return "Button 25";
                case "JoyButton26":
                    return "Button 26";
                case "JoyButton27":
                    return "Button 27";
                case "JoyButton28":
                    return "Button 28";
                case "JoyButton29":
                    return "Button 29";
                case "JoyButton30":
                    return "Button 30";
                case "JoyButton31":
                    return "Button 31";
                case "JoyButton32":
                    return "Button 32";
                case "JoyButton33":
                    return "Button 33";
                case "JoyButton34":
                    return "Button 34";
                case "JoyButton35":
                    return "Button 35";
                case "JoyButton36":
                    return "Button 36";
                case "JoyButton37":
                    return "Button 37";
                case "JoyButton38":
                    return "Button 38";
                case "JoyButton39":
                    return "Button 39";
                case "JoyButton40":
                    return "Button 40";
                case "JoyButton41":
                    return "Button 41";
                case "JoyButton42":
                    return "Button 42";
                case "JoyButton43":
                    return "Button 43";
                case "JoyButton44":
                    return "Button 44";
                case "JoyButton45":
                    return "Button 45";
                case "JoyButton46":
                    return "Button 46";
                case "JoyButton47":
                    return "Button 47";
                case "JoyButton48":
                    return "Button 48";
                case "JoyButton49":
                    return "Button 49";
                case "JoyButton50":
                    return "Button 50";
                case "JoyButton51":
                    return "Button 51";
                case "JoyButton52":
                    return "Button 52";
                case "JoyButton53":
                    return "Button 53";
                case "JoyButton54":
                    return "Button 54";
                case "JoyButton55":
                    return "Button 55";
                case "JoyButton56":
                    return "Button 56";
                case "JoyButton57":
                    return "Button 57";
                case "JoyButton58":
                    return "Button 58";
                case "JoyButton59":
                    return "Button 59";
                case "JoyButton60":
                    return "Button 60";
                case "JoyButton61":
                    return "Button 61";
                case "JoyButton62":
                    return "Button 62";
                case "JoyButton63":
                    return "Button 63";
                case "JoyButton64":
                    return "Button 64";
                case "JoyButton65":
                    return "Button 65";
                case "JoyButton66":
                    return "Button 66";
                case "JoyButton67":
                    return "Button 67";
                case "JoyButton68":
                    return "Button 68";
                case "JoyButton69":
                    return "Button 69";
                case "JoyButton70":
                    return "Button 70";
                case "JoyButton71":
                    return "Button 71";
                case "JoyButton72":
                    return "Button 72";
                case "JoyButton73":
                    return "Button 73";
                case "JoyButton74":
                    return "Button 74";
                case "JoyButton75":
                    return "Button 75";
                case "JoyButton76":
                    return "Button 76";
                case "JoyButton77":
                    return "Button 77";
                case "JoyButton78":
                    return "Button 78";
                case "JoyButton79":
                    return "Button 79";
                case "JoyButton80":
                    return "Button 80";
                case "JoyButton81":
                    return "Button 81";
                case "JoyButton82":
                    return "Button 82";
                case "JoyButton83":
                    return "Button 83";
                case "JoyButton84":
                    return "Button 84";
                case "JoyButton85":
                    return "Button 85";
                case "JoyButton86":
                    return "Button 86";
                case "JoyButton87":
                    return "Button 87";
                case "JoyButton88":
                    return "Button 88";
                case "JoyButton89":
                    return "Button 89";
                case "JoyButton90":
                    return "Button 90";
                case "JoyButton91":
                    return "Button 91";
                case "JoyButton92":
                    return "Button 92";
                case "JoyButton93":
                    return "Button 93";
                case "JoyButton94":
                    return "Button 94";
                case "JoyButton95":
                    return "Button 95";
                case "JoyButton96":
                    return "Button 96";
                case "JoyButton97":
                    return "Button 97";
                case "JoyButton98":
                    return "Button 98";
                case "JoyButton99":
                    return "Button 99";
                case "JoyButton100":
                    return "Button 100";
                case "JoyButton101":
                    return "Button 101";
                case "JoyButton102":
                    return "Button 102";
                case "JoyButton103":
                    return "Button 103";
                case "JoyButton104":
                    return "Button 104";
                case "JoyButton105":
                    return "Button 105";
                case "JoyButton106":
                    return "Button 106";
                case "JoyButton107":
                    return "Button 107";
                case "JoyButton108":
                    return "Button 108";
                case "JoyButton109":
                    return "Button 109";
                case "JoyButton110":
                    return "Button 110";
                case "JoyButton111":
                    return "Button 111";
                case "JoyButton112":
                    return "Button 112";
                case "JoyButton113":
                    return "Button 113";
                case "JoyButton114":
                    return "Button 114";
                case "JoyButton115":
                    return "Button 115";
                case "JoyButton116":
                    return "Button 116";
                case "JoyButton117":
                    return "Button 117";
                case "JoyButton118":
                    return "Button 118";
                case "JoyButton119":
                    return "Button 119";
                case "JoyButton120":
                    return "Button 120";
                case "JoyButton121":
                    return "Button 121";
                case "JoyButton122":
                    return "Button 122";
                case "JoyButton123":
                    return "Button 123";
                case "JoyButton124":
                    return "Button 124";
                case "JoyButton125":
                    return "Button 125";
                case "JoyButton126":
                    return "Button 126";
                case "JoyButton127":
                    return "Button 127";
                // Unmatched input, including null, is returned as given, so the caller sees the
                // raw name. Convert relies on this to show unknown names instead of blank text.
                default:return daKey;
            }
        }

        /// <summary>
        /// Maps controller button names to short labels. Face buttons keep their letter, bumpers,
        /// triggers and stick clicks become two-letter abbreviations, and directional names gain a
        /// "D-Pad" prefix. For example, "XboxLTrigger" gives "LT" and "XboxUp" gives "D-Pad Up".
        /// Matching is exact and case-sensitive.
        /// </summary>
        public string XboxUglytoPretty(string daKey)
        {
            switch (daKey)
            {
                // The face buttons A, B, X and Y map to their bare letter once the prefix is
                // dropped.
                case "XboxA":
                    return "A";
                case "XboxB":
                    return "B";
                    case "XboxBack":
                    return "Back";
                    case "XboxDown":
                    return "D-Pad Down";
                    // The guide name maps to "Mode", not to a label taken from its own name, so a
                    // search for "Guide" in the displayed text finds nothing.
                    case "XboxGuide":
                    return "Mode";
                    case "XboxLBumper":
                    return "LB";
                    case "XboxLStick":
                    return "LS";
                    case "XboxLTrigger":
                    return "LT";
                    case "XboxLeft":
                    return "D-Pad Left";
                    case "XboxRBumper":
                    return "RB";
                    case "XboxRStick":
                    return "RS";
                    case "XboxRTrigger":
                    return "RT";
                    case "XboxRight":
                    return "D-Pad Right";
                    case "XboxStart":
                    return "Start";
                    case "XboxUp":
                    return "D-Pad Up";
                case "XboxX":
                    return "X";
                case "XboxY":
                    return "Y";
                // As in the joystick table, unknown names and null pass through unchanged.
                default:return daKey;
            }
        }
    }
}
