// Stand-in for Squirrel (the installer and update host; not served by any registry): one line of a
// feed's RELEASES file, "SHA1 filename size", with the version taken from a filename such as
// App-1.2.3-full.nupkg.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Squirrel
{
    public class ReleaseEntry
    {
        private static readonly Regex LineRegex = new Regex(@"^([0-9a-fA-F]{40})\s+(\S+)\s+(\d+)\s*$");
        private static readonly Regex NameRegex =
            new Regex(@"^.+?-(\d+(?:\.\d+)+(?:-[0-9A-Za-z.]+?)??)(-full|-delta)?\.nupkg$", RegexOptions.IgnoreCase);

        public ReleaseEntry(string sha1, string filename, long filesize, SemanticVersion version, bool isDelta)
        {
            SHA1 = sha1;
            Filename = filename;
            Filesize = filesize;
            Version = version;
            IsDelta = isDelta;
        }

        public string SHA1 { get; }
        public string Filename { get; }
        public long Filesize { get; }
        public SemanticVersion Version { get; }
        public bool IsDelta { get; }

        public static ReleaseEntry ParseReleaseEntry(string line)
        {
            var m = LineRegex.Match(line.Trim());
            if (!m.Success) throw new FormatException("Not a RELEASES line: " + line);
            string filename = Uri.UnescapeDataString(m.Groups[2].Value);
            var n = NameRegex.Match(Path.GetFileName(filename));
            if (!n.Success) throw new FormatException("No version in release file name: " + filename);
            return new ReleaseEntry(m.Groups[1].Value, filename, long.Parse(m.Groups[3].Value),
                SemanticVersion.Parse(n.Groups[1].Value), n.Groups[2].Value.Equals("-delta", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Reads every non-empty line of a RELEASES file.</summary>
        public static List<ReleaseEntry> ParseReleaseFile(string text)
        {
            return text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => l.Trim().Length > 0)
                .Select(ParseReleaseEntry)
                .ToList();
        }
    }

    public class UpdateInfo
    {
        public ReleaseEntry CurrentlyInstalledVersion { get; set; }
        public ReleaseEntry FutureReleaseEntry { get; set; }
        public List<ReleaseEntry> ReleasesToApply { get; set; } = new List<ReleaseEntry>();
    }
}
