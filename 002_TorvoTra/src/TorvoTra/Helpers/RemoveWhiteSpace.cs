/*
 * Returns a copy of the string with every whitespace character removed, so " a b " becomes "ab".
 */
using System.Linq;

namespace TorvoTra.Helpers
{
    public class RemoveWhiteSpace
    {
        public string CleanString(string daString)
        {
            return new string(daString.ToCharArray()
                        .Where(e => !char.IsWhiteSpace(e))
                        .ToArray());
        }
    }
}
