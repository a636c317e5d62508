/*
 * Turns a bound value into display text for a WPF binding, choosing one of two lookup methods by
 * the converter parameter. Convert reads the parameter as a string: "Joystick" sends the value
 * through JoystickUglytoPretty, "Xbox" sends it through XboxUglytoPretty, and a null value or any
 * other parameter gives null. Both lookups are switch statements in which every case returns the
 * same text it matched and the default returns the input, so a string value comes back unchanged.
 * No state is kept between calls, and ConvertBack gives null for every input.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TorvoTra.Converters
{
    /// <summary>
    /// WPF calls Convert when moving a value from source to target and ConvertBack for the reverse
    /// direction. The class has no fields, so one instance can serve any number of bindings.
    /// </summary>
    public class JoyButtonConverter : IValueConverter
    {

        /// <summary>
        /// value is expected to be a key name string and parameter picks the device family.
        /// Example: value "Button5" with parameter "Joystick" returns "Button5", while the same
        /// value with parameter "Keyboard" matches neither branch and returns null.
        /// </summary>
        public object Convert(object value, Type targetType,  object parameter, CultureInfo culture)
        {

            // A null value skips both branches and falls through to the final return of null.
            if (value != null) {

                // The explicit cast throws InvalidCastException if the parameter is an object that
                // is not a string. A null parameter casts to null, matches neither comparison and
                // yields null. The == comparison is ordinal and case-sensitive, so "joystick" does
                // not match.
                if ((string)parameter == "Joystick") {
                    // as gives null instead of throwing for a non-string value such as a boxed
                    // int. That null then reaches the lookup's default case and is returned as
                    // null.
                    string Joyss = value as string;

                    Joyss = JoystickUglytoPretty(Joyss);

                    // now we can return the pretty version of the list
                    return Joyss;
                }


                // This is only reached when the Joystick test failed, because that branch returns,
                // so at most one lookup runs per call.
                if ((string)parameter == "Xbox") {
                    string Xbox = value as string;

                    // Example: "LShoulder" returns "LShoulder". "Guide", which has no case, falls
                    // to the default and is returned as it was given.
                    Xbox = XboxUglytoPretty(Xbox);

                    // now we can return the pretty version of the list
                    return Xbox;

                }
                
            }



            // Reached for a null value or for a parameter other than the two names above.
            return null;
        }


        /// <summary>
        /// The result is null whatever the inputs, because the block under the null check has no
        /// statements.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value != null) {

                
            }

                return null;
        }

        /// <summary>
        /// Maps a joystick key name through a switch of 128 numbered cases, Button0 through
        /// Button127, plus ButtonPOV0Down. Each case returns exactly its own label. Any other
        /// string, including null, hits the default and is returned unchanged, so the output always
        /// equals daKey.
        /// </summary>
        public string JoystickUglytoPretty(string daKey) {

            // A switch on a string compares ordinally and case-sensitively. A null daKey matches
            // no case label and goes to the default without throwing.
            switch (daKey) {
                // Example: "Button0" matches here and returns "Button0". "button0" in lowercase
                // matches nothing and reaches the default, which also returns it as given.
                case "Button0":
                    return "Button0";
                case "Button1":
                    return "Button1";
                case "Button2":
                    return "Button2";
                case "Button3":
                    return "Button3";
                case "Button4":
                    return "Button4";
                case "Button5":
                    return "Button5";
                case "Button6":
                    return "Button6";
                case "Button7":
                    return "Button7";
                case "Button8":
                    return "Button8";
                case "Button9":
                    return "Button9";
                case "Button10":
                    return "Button10";
                case "Button11":
                    return "Button11";
                case "Button12":
                    return "Button12";
                case "Button13":
                    return "Button13";
                case "Button14":
                    return "Button14";
                case "Button15":
                    return "Button15";
                case "Button16":
                    return "Button16";
                case "Button17":
                    return "Button17";
                case "Button18":
                    return "Button18";
                case "Button19":
                    return "Button19";
                case "Button20":
                    return "Button20";
                case "Button21":
                    return "Button21";
                case "Button22":
                    return "Button22";
                case "Button23":
                    return "Button23";
                case "Button24":
                    return "Button24";
                case "Button25":
                    return "Button25";
                case "Button26":
                    return "Button26";
                case "Button27":
                    return "Button27";
                case "Button28":
                    return "Button28";
                case "Button29":
                    return "Button29";
                case "Button30":
                    return "Button30";
                case "Button31":
                    return "Button31";
                case "Button32":
                    return "Button32";
                case "Button33":
                    return "Button33";
                case "Button34":
                    return "Button34";
                case "Button35":
                    return "Button35";
                case "Button36":
                    return "Button36";
                case "Button37":
                    return "Button37";
                case "Button38":
                    return "Button38";
                case "Button39":
                    return "Button39";
                case "Button40":
                    return "Button40";
                case "Button41":
                    return "Button41";
                case "Button42":
                    return "Button42";
                case "Button43":
                    return "Button43";
                case "Button44":
                    return "Button44";
                case "Button45":
                    return "Button45";
                case "Button46":
                    return "Button46";
                case "Button47":
                    return "Button47";
                case "Button48":
                    return "Button48";
                case "Button49":
                    return "Button49";
                case "Button50":
                    return "Button50";
                case "Button51":
                    return "Button51";
                case "Button52":
                    return "Button52";
                case "Button53":
                    return "Button53";
                case "Button54":
                    return "Button54";
                case "Button55":
                    return "Button55";
                case "Button56":
                    return "Button56";
                case "Button57":
                    return "Button57";
                case "Button58":
                    return "Button58";
                case "Button59":
                    return "Button59";
                case "Button60":
                    return "Button60";
                case "Button61":
                    return "Button61";
                case "Button62":
                    return "Button62";
                case "Button63":
                    return "Button63";
                case "Button64":
                    return "Button64";
                case "Button65":
                    return "Button65";
                case "Button66":
                    return "Button66";
                case "Button67":
                    return "Button67";
                case "Button68":
                    return "Button68";
                case "Button69":
                    return "Button69";
                case "Button70":
                    return "Button70";
                case "Button71":
                    return "Button71";
                case "Button72":
                    return "Button72";
                case "Button73":
                    return "Button73";
                case "Button74":
                    return "Button74";
                case "Button75":
                    return "Button75";
                case "Button76":
                    return "Button76";
                case "Button77":
                    return "Button77";
                case "Button78":
                    return "Button78";
                case "Button79":
                    return "Button79";
                case "Button80":
                    return "Button80";
                case "Button81":
                    return "Button81";
                case "Button82":
                    return "Button82";
                case "Button83":
                    return "Button83";
                case "Button84":
                    return "Button84";
                case "Button85":
                    return "Button85";
                case "Button86":
                    return "Button86";
                case "Button87":
                    return "Button87";
                case "Button88":
                    return "Button88";
                case "Button89":
                    return "Button89";
                case "Button90":
                    return "Button90";
                case "Button91":
                    return "Button91";
                case "Button92":
                    return "Button92";
                case "Button93":
                    return "Button93";
                case "Button94":
                    return "Button94";
                case "Button95":
                    return "Button95";
                case "Button96":
                    return "Button96";
                case "Button97":
                    return "Button97";
                case "Button98":
                    return "Button98";
                case "Button99":
                    return "Button99";
                case "Button100":
                    return "Button100";
                case "Button101":
                    return "Button101";
                case "Button102":
                    return "Button102";
                case "Button103":
                    return "Button103";
                case "Button104":
                    return "Button104";
                case "Button105":
                    return "Button105";
                case "Button106":
                    return "Button106";
                case "Button107":
                    return "Button107";
                case "Button108":
                    return "Button108";
                case "Button109":
                    return "Button109";
                case "Button110":
                    return "Button110";
                case "Button111":
                    return "Button111";
                case "Button112":
                    return "Button112";
                case "Button113":
                    return "Button113";
                case "Button114":
                    return "Button114";
                case "Button115":
                    return "Button115";
                case "Button116":
                    return "Button116";
                case "Button117":
                    return "Button117";
                case "Button118":
                    return "Button118";
                case "Button119":
                    return "Button119";
                case "Button120":
                    return "Button120";
                case "Button121":
                    return "Button121";
                case "Button122":
                    return "Button122";
                case "Button123":
                    return "Button123";
                case "Button124":
                    return "Button124";
                case "Button125":
                    return "Button125";
                case "Button126":
                    return "Button126";
                case "Button127":
                    return "Button127";
                // This is the only name in the list that does not follow the Button plus number
                // pattern. Other POV names reach the default and come back unchanged as well.
                case "ButtonPOV0Down":
                    return "ButtonPOV0Down";
                // Covers every name not listed. For example, "Button128" is past the last numbered
                // case and is returned as "Button128".
                default:
                    return daKey;
            }

        }

        // converts the nasty key list to something more vomit friendly
        public string XboxUglytoPretty(string daKey) {

            // Lists 14 Xbox control names: A, B, X and Y; LShoulder and RShoulder; the four DPad
            // directions; LThumb and RThumb; and Start and Back. As in the joystick lookup, each
            // case returns its own label.
            switch (daKey) {

                case "A":
                    return "A";
                case "B":
                    return "B";
                case "X":
                    return "X";
                case "Y":
                    return "Y";

                // The shoulder, DPad and thumb names are matched whole and case-sensitively, so
                // "DPadup" does not match "DPadUp".
                case "LShoulder":
                    return "LShoulder";
                case "RShoulder":
                    return "RShoulder";
                case "DPadUp":
                    return "DPadUp";
                case "DPadDown":
                    return "DPadDown";
                case "DPadLeft":
                    return "DPadLeft";
                case "DPadRight":
                    return "DPadRight";
                case "LThumb":
                    return "LThumb";
                case "RThumb":
                    return "RThumb";

                // Start and Back are the last listed names before the default.
                case "Start":
                    return "Start";
                case "Back":
                    return "Back";


                // Any other name, such as a lowercase "a", arrives here and is returned unchanged.
                // A null daKey is returned as null, which Convert then hands back to the binding.
                default:
                    return daKey;
            }
        }

    }
}
