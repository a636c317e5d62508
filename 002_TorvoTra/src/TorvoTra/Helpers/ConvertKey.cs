using System.Collections.Generic;

namespace TorvoTra.Helpers
{
    /// <summary>
    /// Gives the name of the Keys member that types a character on a US keyboard; shifted
    /// characters give the key pressed together with Shift. A character without a key gives
    /// itself back, which is no Keys name.
    /// </summary>
    public static class ConvertKey
    {
        private static readonly Dictionary<string, string> punctuation = new Dictionary<string, string>
        {
            { "-", "OemMinus" }, { "=", "Oemplus" }, { "[", "OemOpenBrackets" }, { "]", "OemCloseBrackets" },
            { "\\", "OemPipe" }, { ";", "OemSemicolon" }, { "'", "OemQuotes" }, { ",", "Oemcomma" },
            { ".", "OemPeriod" }, { "/", "OemQuestion" }
        };

        private static readonly Dictionary<string, string> shiftedPunctuation = new Dictionary<string, string>
        {
            { "!", "D1" }, { "@", "D2" }, { "#", "D3" }, { "$", "D4" }, { "%", "D5" }, { "^", "D6" },
            { "&", "D7" }, { "*", "D8" }, { "(", "D9" }, { ")", "D0" }, { "_", "OemMinus" }, { "+", "Oemplus" },
            { "{", "OemOpenBrackets" }, { "}", "OemCloseBrackets" }, { "|", "OemPipe" }, { ":", "OemSemicolon" },
            { "\"", "OemQuotes" }, { "<", "Oemcomma" }, { ">", "OemPeriod" }, { "?", "OemQuestion" }, { "~", "Oemtilde" }
        };

        public static string CapitolLetters(string letter) => letter.ToUpperInvariant();

        public static string LowertoUpperCase(string letter) => letter.ToUpperInvariant();

        public static string Numbers(string digit) => "D" + digit;

        public static string PunctuationKeys(string symbol) => punctuation.TryGetValue(symbol, out var key) ? key : symbol;

        public static string ShiftPunctuationKeys(string symbol) => shiftedPunctuation.TryGetValue(symbol, out var key) ? key : symbol;
    }
}
