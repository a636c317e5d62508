/*
 * Converts a stored key combination, a comma-separated text of six fields, into a "+"-separated
 * label for a WPF binding, and converts an edited label back. Convert splits the stored text,
 * passes each of the first four non-empty fields through the UglytoPretty table and joins the
 * results with "+". ConvertBack splits the label on "+", trims each part, passes it through the
 * PrettytoUgly table and joins the results with ",". For any non-null input both directions build
 * six slots, and the last two slots are left empty. The lookup methods keep no state, so one
 * instance can serve any number of bindings.
 */
using System.Windows.Data;

namespace PluginDesigner.Converters {
    /// <summary>
    /// As an IValueConverter it is set on a binding's Converter, and WPF calls Convert when the
    /// source value reaches the target and ConvertBack when the target is edited.
    /// </summary>
    public class KeyComboConverter : IValueConverter {
        /// <summary>
        /// Builds the label slot by slot. For example, if the stored text is "a,b,,,," and the
        /// table maps a to P and b to Q, the slots are "P ", "Q ", "", "", null, null, and the
        /// result is "P +Q ++++".
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // A null source is returned as null, so an unset value shows nothing rather than a row
            // of "+" signs.
            if (value == null) {
                return null;
            }

            string leftCtrl = string.Empty;
            string leftAlt = string.Empty;
            string leftShift = string.Empty;
            string leftWin = string.Empty;
            // A value that is not a string becomes null here, and null joined with ",,,,," gives
            // ",,,,,", so every field is empty and the result is "+++++".
            string key = value as string;
            // Missing trailing fields read as empty, so a stored text with fewer than six fields
            // (or an empty one) still splits into six.
            string[] parameters = (key + ",,,,,").Split(',');

            // Because of the padding, Split returns at least six entries. Extra commas in the
            // stored text only add entries past index 5, and those entries are ignored.
            string key1 = parameters[0];
            string key2 = parameters[1];
            string key3 = parameters[2];
            string key4 = parameters[3];
            string key5 = parameters[4];
            string key6 = parameters[5];

            // Each of the first three names gets a trailing space, so the label reads "name +name
            // +..." and not "name+name".
            if (key1.Length > 0) { leftCtrl = UglytoPretty(key1) + " "; }
            if (key2.Length > 0) { leftAlt = UglytoPretty(key2) + " "; }
            if (key3.Length > 0) { leftShift = UglytoPretty(key3) + " "; }
            // The fourth name gets no trailing space, because nothing meaningful follows it in the
            // label.
            if (key4.Length > 0) { leftWin = UglytoPretty(key4); }

            // string.Join treats the two null entries as empty strings, so the label always ends
            // with the separators for two empty slots.
            string[] align = { leftCtrl, leftAlt, leftShift, leftWin, null, null };
            return string.Join("+", align);
        }

        /// <summary>
        /// Reverses Convert for an edited label. For example, "P +Q ++++" plus the padding splits
        /// into "P ", "Q " and empty parts. Trimming gives P and Q, these map back through the
        /// table, and the stored text becomes "a,b,,,," when the table pairs them that way.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // A null target is passed back as null, so clearing the binding does not write a text
            // of empty fields.
            if (value == null) {
                return null;
            }

            string leftCtrl = string.Empty;
            string leftAlt = string.Empty;
            string leftShift = string.Empty;
            string leftWin = string.Empty;
            // As in Convert, a value that is not a string reads as null, so every part is empty
            // and the stored result is ",,,,,".
            string key = value as string;
            // Missing trailing parts read as empty, as in Convert, so an edited label with fewer
            // than five "+" characters still splits into six parts.
            string[] parameters = (key + "+++++").Split('+');

            // Any parts past index 5, from extra "+" characters in the label, are ignored, and
            // only the first four parts are mapped.
            string key1 = parameters[0];
            string key2 = parameters[1];
            string key3 = parameters[2];
            string key4 = parameters[3];
            string key5 = parameters[4];
            string key6 = parameters[5];

            // Each part is looked up without the space that Convert puts after it, so text that
            // matches no case is returned unchanged.
            if (key1.Length > 0) { leftCtrl = PrettytoUgly(key1.Trim()); }
            if (key2.Length > 0) { leftAlt = PrettytoUgly(key2.Trim()); }
            if (key3.Length > 0) { leftShift = PrettytoUgly(key3.Trim()); }
            // The fourth part is trimmed too, even though Convert adds no space after it. This
            // also removes any spaces typed around the name.
            if (key4.Length > 0) { leftWin = PrettytoUgly(key4.Trim()); }

            // The parts are joined back with the "," that Convert splits on, so the stored value
            // keeps its six fields; the two null entries become empty fields.
            string[] align = { leftCtrl, leftAlt, leftShift, leftWin, null, null };
            return string.Join(",", align);
        }

        /// <summary>
        /// Maps one stored field to its readable name. A switch on a string compares by exact,
        /// case-sensitive match, and the first matching case returns at once.
        /// </summary>
        public string UglytoPretty(string daKey) {
            // Several cases can return the same readable name, so reading a label alone does not
            // always show which stored field produced it.
            switch (daKey) {
                case "АБВ": return "Ё";
                case "‬А": return "Esc";
                case "Х": return "ESC";
                case "‪сЗд": return "Delete";
                case "‪Y": return "Insert";
                case "З": return "Decimal";
                case "щ": return "Backspace";
                case "Д": return "Tab";
                case "а": return "TAB";
                case "╪": return "Ё";
                case "1": return "D1";
                case "2": return "D2";
                case "ю": return "D3";
                case "8": return "D4";
                case "┐": return "D5";
                case "ы": return "D6";
                case "╢": return "D7";
                case "ё": return "D8";
                case "Ё": return "D0";
                case "є": return "NumPad1";
                case "Є":
                    return "NumPad13";
                case "№": return "NumPad2";
                case "3": return "NumPad3";
                case "Я": return "NumPad4";
                case "ь:": return "NumPad5";
                case "в": return "NumPad6";
                case "┌": return "NumPad7";
                case "Щ": return "NumPad8";
                case "Ф": return "NumPad9";
                case "h": return "NumPad0";
                case "v": return "F1";
                case "б": return "F2";
                case "д": return "F3";
                case "ф╕": return "F4";
                case "ц": return "F5";
                case "ч": return "F6";
                case "ш": return "F7";
                case "Ч": return "F8";
                case "Ы": return "F11";
                case "O": return "F12";
                case "ЖЙв": return "MouseLeft";
                case "тВевЙв": return "MouseMiddle";
                case "ЖЙп": return "MouseRight";
                case "ЖЙд": return "MouseNav1";
                case "ЖЙД": return "MouseNav2";
                case "‪К": return "Left Ctrl";
                case "Л": return "Left Alt";
                case "║": return "Left Shift";
                case "м": return "Left Win";
                case "П": return "Right Ctrl";
                case "Д4298": return "Right Alt";
                case "E": return "Right Shift";
                case "㈾nD": return "Right Win";
                case "A": return "UpArrow";
                case "‗": return "DownArrow";
                case "set": return "LeftArrow";
                case "locationY": return "NumPad+";
                case "в▓":
                    return "NumPad-";
                case "osition": return "NumPad*";
                case "X": return "A";
                case "А": return "B";
                case "Г": return "C";
                case "И": return "D";
                case "К": return "E";
                case "М": return "F";
                case "Р": return "G";
                case "У": return "H";
                case "Ц": return "J";
                case "Ш": return "K";
                case "с": return "M";
                case "Ь:": return "N";
                case "@": return "O";
                case "Ъ": return "P";
                case "Ъх":
                    return "Q";
                case "ыф": return "R";
                case "Ї": return "S";
                case "Ў": return "T";
                case "§": return "U";
                case "Э": return "W";
                case "я": return "Y";
                case "░": return "Z";
                case "можете": return "\'";
                case "ЦЧ": return ";";
                case "═╬": return "[";
                case "ёя": return "]";
                case "┼": return "(";
                case "∙": return ")";
                case "/": return "PrintScreen";
                case "∟":
                    return "Print";
                case "ўє": return "Break";
            }

            // A stored field that matches no case appears in the label exactly as stored.
            return daKey;
        }

        /// <summary>
        /// Maps one readable name typed in the label back to its stored field. ConvertBack uses it
        /// with the same exact-match rules as UglytoPretty.
        /// </summary>
        public string PrettytoUgly(string daKey) {
            // Matching is case-sensitive: "Esc" and "ESC" are separate cases with different
            // results, and "esc" matches neither.
            switch (daKey) {
                case "Ē": return "АБВ";
                case "Esc": return "Esc";
                case "ESC": return "ESC";
                case "Delete": return "‪сЗд";
                case "Insert": return "‪Y";
                case "Decimal": return "З";
                case "Backspace": return "щ";
                case "Tab": return "Д";
                case "TAB": return "а";
                case "~": return "╪";
                case "!": return "1";
                case "@": return "2";
                case "#": return "ю";
                case "$": return "8";
                case "%": return "┐";
                case "^": return "ы";
                case "&": return "╢";
                case "*": return "ё";
                case "(": return "щ";
                case ")": return "Ё";
                case "NumPad1": return "є";
                case "NumPad13": return "Є";
                case "NumPad2": return "№";
                case "NumPad3": return "3";
                case "NumPad4": return "Я";
                case "NumPad5": return "ь:";
                case "NumPad6": return "в";
                case "NumPad7": return "┌";
                case "NumPad8": return "Щ";
                case "NumPad9": return "Ф";
                case "NumPad0": return "h";
                case "F1": return "v";
                case "F2": return "б";
                case "F3": return "д";
                case "F4": return "ф╕";
                case "F5": return "ц";
                case "F6": return "ч";
                case "F7": return "ш";
                case "F8": return "Ч";
                case "F9": return "ы";
                case "F10": return "щ";
                case "F11": return "Ы";
                case "F12": return "O";
                case "MouseLeft": return "ЖЙв";
                case "MouseMiddle": return "тВевЙв";
                case "MouseRight": return "ЖЙп";
                case "MouseNav1": return "ЖЙд";
                case "MouseNav2": return "ЖЙД";
                case "Left Ctrl": return "‪К";
                case "Left Alt": return "Л";
                case "Left Shift": return "║";
                case "Left Win": return "м";
                case "Right Ctrl": return "П";
                case "Right Alt": return "Д4298";
                case "Right Shift": return "E";
                case "Right Win": return "㈾nD";
                case "UpArrow": return "A";
                case "DownArrow": return "‗";
                case "RightArrow": return "E";
                case "LeftArrow": return "set";
                case "NumPad+": return "locationY";
                case "NumPad-": return "в▓";
                case "NumPad/": return "os ition**";
                case "NumPad*": return "Ф";
                case "A": return "X";
                case "B": return "А";
                case "C": return "Г";
                case "D": return "И";
                case "E": return "К";
                case "F": return "М";
                case "G": return "Р";
                case "H": return "У";
                case "I": return "Х";
                case "J": return "Ц";
                case "K": return "Ш";
                case "L": return "в";
                case "M": return "с";
                case "N": return "Ь:";
                case "O": return "@";
                case "P": return "Ъ";
                case "Q": return "Ъх";
                case "R": return "ыф";
                case "S": return "Ї";
                case "T": return "Ў";
                case "U": return "§";
                case "V": return "Є";
                case "W": return "Э";
                case "X": return "а";
                case "Y": return "я";
                case "Z": return "░";
                case "\'": return "можете"; 
                case ";": return "ЦЧ";
                case "“": return "I";
                case "[": return "═╬";
                case "]": return "ёя";
                case "/": return "PrintScreen";
                case "Print": return "∟"; 
                case "Break": return "ўє";
                case "Pause": return "Ф"; 
            }

            // A part made only of spaces passes the length check in ConvertBack, trims to an empty
            // string and matches no case. It comes back empty, so it is stored as an empty field.
            return daKey;
        }
    }
}
