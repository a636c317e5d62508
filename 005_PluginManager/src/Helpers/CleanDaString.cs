/*
 * Strips every whitespace character, tabs and newlines included, so " a b\n" gives "ab".
 */
using System;
using System.Linq;

namespace PluginManager.Helpers
{
    public class CleanDaString
    {
        public string DumpWhiteSpace(string daString)
        {
            return new string(daString.ToCharArray().Where(c => !Char.IsWhiteSpace(c)).ToArray());
        }
    }
}
