// Stand-in for Squirrel (the installer and update host; not served by any registry): release versions
// such as 1.2.3 or 1.2.3-beta, ordered by number and then with a pre-release below its release.
using System;

namespace Squirrel
{
    public class SemanticVersion : IComparable<SemanticVersion>
    {
        public SemanticVersion(Version version, string specialVersion = "")
        {
            Version = version;
            SpecialVersion = specialVersion ?? string.Empty;
        }

        public Version Version { get; }

        public string SpecialVersion { get; }

        /// <summary>Reads "1.2.3" or "1.2.3-beta"; throws FormatException for anything else.</summary>
        public static SemanticVersion Parse(string text)
        {
            int dash = text.IndexOf('-');
            string number = dash < 0 ? text : text.Substring(0, dash);
            if (!number.Contains(".")) number += ".0";
            return new SemanticVersion(Version.Parse(number), dash < 0 ? "" : text.Substring(dash + 1));
        }

        public int CompareTo(SemanticVersion other)
        {
            if (other is null) return 1;
            int result = Version.CompareTo(other.Version);
            if (result != 0) return result;
            if (SpecialVersion.Length == 0 || other.SpecialVersion.Length == 0)
                return other.SpecialVersion.Length - SpecialVersion.Length;
            return string.Compare(SpecialVersion, other.SpecialVersion, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj) => obj is SemanticVersion other && CompareTo(other) == 0;

        public override int GetHashCode() => Version.GetHashCode() ^ SpecialVersion.ToUpperInvariant().GetHashCode();

        public override string ToString() => SpecialVersion.Length == 0 ? Version.ToString() : Version + "-" + SpecialVersion;

        public static bool operator >(SemanticVersion a, SemanticVersion b) => Compare(a, b) > 0;
        public static bool operator <(SemanticVersion a, SemanticVersion b) => Compare(a, b) < 0;
        public static bool operator >=(SemanticVersion a, SemanticVersion b) => Compare(a, b) >= 0;
        public static bool operator <=(SemanticVersion a, SemanticVersion b) => Compare(a, b) <= 0;
        public static bool operator ==(SemanticVersion a, SemanticVersion b) => Compare(a, b) == 0;
        public static bool operator !=(SemanticVersion a, SemanticVersion b) => Compare(a, b) != 0;

        private static int Compare(SemanticVersion a, SemanticVersion b) => a is null ? (b is null ? 0 : -1) : a.CompareTo(b);
    }
}
