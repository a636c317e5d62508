// Stand-in for Squirrel (the installer and update host; not served by any registry): reads the feed's
// RELEASES file (a local folder or an http URL) for the newest release, compares it with the running
// program's version, and downloads and unpacks the newest full package into <root>\app-<version>.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Squirrel
{
    public interface IFileDownloader
    {
        Task DownloadFile(string url, string targetFile, Action<int> progress);
        Task<byte[]> DownloadUrl(string url);
    }

    public class FileDownloader : IFileDownloader
    {
        public async Task DownloadFile(string url, string targetFile, Action<int> progress)
        {
            using (var client = new WebClient())
            {
                client.DownloadProgressChanged += (s, e) => progress?.Invoke(e.ProgressPercentage);
                await client.DownloadFileTaskAsync(new Uri(url), targetFile);
            }
        }

        public async Task<byte[]> DownloadUrl(string url)
        {
            using (var client = new WebClient())
                return await client.DownloadDataTaskAsync(new Uri(url));
        }
    }

    public interface IUpdateManager : IDisposable
    {
        Task<UpdateInfo> CheckForUpdate(bool ignoreDeltaUpdates = false, Action<int> progress = null);
        Task DownloadReleases(IEnumerable<ReleaseEntry> releasesToDownload, Action<int> progress = null);
        Task<string> ApplyReleases(UpdateInfo updateInfo, Action<int> progress = null);
        string RootAppDirectory { get; }
    }

    public class UpdateManager : IUpdateManager
    {
        private readonly string updateUrlOrPath;
        private readonly IFileDownloader urlDownloader;

        public UpdateManager(string urlOrPath, string applicationName = null, string rootDirectory = null,
            IFileDownloader urlDownloader = null)
        {
            updateUrlOrPath = urlOrPath;
            this.urlDownloader = urlDownloader ?? new FileDownloader();
            string appName = applicationName ?? EntryAssembly.GetName().Name;
            RootAppDirectory = rootDirectory
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), appName);
        }

        public string RootAppDirectory { get; }

        private static Assembly EntryAssembly => Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

        private bool IsUrl => updateUrlOrPath.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                              || updateUrlOrPath.StartsWith("https://", StringComparison.OrdinalIgnoreCase);

        private string FeedItem(string name) => IsUrl ? updateUrlOrPath.TrimEnd('/') + "/" + name : Path.Combine(updateUrlOrPath, name);

        /// <summary>
        /// The installed version is the running program's; the future one is the newest full package
        /// that the feed lists. Throws when the feed can't be read or lists nothing.
        /// </summary>
        public async Task<UpdateInfo> CheckForUpdate(bool ignoreDeltaUpdates = false, Action<int> progress = null)
        {
            string text = IsUrl
                ? Encoding.UTF8.GetString(await urlDownloader.DownloadUrl(FeedItem("RELEASES")))
                : await Task.Run(() => File.ReadAllText(FeedItem("RELEASES")));
            progress?.Invoke(50);
            var entries = ReleaseEntry.ParseReleaseFile(text).Where(e => !e.IsDelta).ToList();
            if (entries.Count == 0) throw new InvalidOperationException("The RELEASES file lists no full package.");

            Version running = EntryAssembly.GetName().Version;
            var current = new ReleaseEntry(null, null, 0,
                new SemanticVersion(new Version(running.Major, running.Minor, Math.Max(running.Build, 0))), false);
            var newest = entries.OrderByDescending(e => e.Version).First();
            var info = new UpdateInfo { CurrentlyInstalledVersion = current, FutureReleaseEntry = newest };
            if (newest.Version > current.Version) info.ReleasesToApply.Add(newest);
            progress?.Invoke(100);
            return info;
        }

        /// <summary>Fetches the packages into <root>\packages.</summary>
        public async Task DownloadReleases(IEnumerable<ReleaseEntry> releasesToDownload, Action<int> progress = null)
        {
            string packages = Path.Combine(RootAppDirectory, "packages");
            Directory.CreateDirectory(packages);
            foreach (var entry in releasesToDownload)
            {
                string target = Path.Combine(packages, Path.GetFileName(entry.Filename));
                if (IsUrl) await urlDownloader.DownloadFile(FeedItem(entry.Filename), target, null);
                else File.Copy(FeedItem(entry.Filename), target, true);
            }
            progress?.Invoke(100);
        }

        /// <summary>Unpacks the newest downloaded package's lib files into <root>\app-<version>.</summary>
        public Task<string> ApplyReleases(UpdateInfo updateInfo, Action<int> progress = null)
        {
            var entry = updateInfo.ReleasesToApply.OrderByDescending(e => e.Version).FirstOrDefault();
            if (entry == null)
            {
                progress?.Invoke(100);
                return Task.FromResult<string>(null);
            }
            string appDir = Path.Combine(RootAppDirectory, "app-" + entry.Version);
            string package = Path.Combine(RootAppDirectory, "packages", Path.GetFileName(entry.Filename));
            using (var zip = ZipFile.OpenRead(package))
            {
                foreach (var item in zip.Entries)
                {
                    // lib/<framework>/<path> holds the program's files.
                    var parts = item.FullName.Split(new[] { '/' }, 3);
                    if (parts.Length < 3 || parts[0] != "lib" || item.Name.Length == 0) continue;
                    string target = Path.Combine(appDir, parts[2].Replace('/', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    item.ExtractToFile(target, true);
                }
            }
            progress?.Invoke(100);
            return Task.FromResult(appDir);
        }

        public void Dispose()
        {
        }
    }
}
