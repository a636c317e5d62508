/*
 * Holds the plugin manager's application-wide state in static fields and provides the start-up,
 * launch and exit actions that use it. Initialize has to run first. It creates the settings and
 * the error helper, starts the mod scan, fills the game and core paths, makes sure the core XML
 * file exists and has content, and reads a WMI value into SystemInfo. The scan walks the files
 * under GamePath that match the mod pattern, reads XML elements that carry an id attribute, and
 * adds one GPDetail per element marked installed to the shared GPDetails collection. The launch
 * methods start an external program from the current working directory and then shut the
 * application down.
 */
using PluginManager.ECORE;
using PluginManager.Helpers;
using PluginManager.Models;
using PluginManager.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;

namespace PluginManager
{
    /// <summary>
    /// All members are static, so every caller shares one copy of the paths, settings and mod list.
    /// Each field except Data stays at its default until Initialize assigns it. Data is created by
    /// the static initializer.
    /// </summary>
    static class Functions
    {
        #region Variables
        /// <summary>
        /// Settings, ExtraSettingsData and Errors are replaced with new instances every time
        /// Initialize runs, so a reference taken before a second call keeps pointing at the old
        /// object.
        /// </summary>
        static public ESettings Settings;
        static public ExtraSettings ExtraSettingsData;
        /// <summary>
        /// Every catch block in this class reports through Errors, so each method that can fail
        /// expects Initialize to have assigned it first.
        /// </summary>
        static public ErrorHelper Errors;
        /// <summary>
        /// Holds the value GetSystemInfo read last. It stays null until a WMI query returns at
        /// least one row.
        /// </summary>
        static public string SystemInfo;
        /// <summary>
        /// GamePath is both the root the mod scan searches and the base that relative plugin paths
        /// from the XML are combined with. InitializePaths sets it together with DataPath and
        /// CorePath.
        /// </summary>
        static public string GamePath;
        static public string DataPath;
        static public string CorePath;
        /// <summary>
        /// Initialize resets this flag to false, and RunInstaller and RunMaintenance set it to true
        /// before they start their program. Exit leaves it unchanged.
        /// </summary>
        static public bool IsExiting;
        static ObservableCollection<GPDetail> _gpDetalıleri;
        /// <summary>
        /// Created when the class is first used, so EnsureCoreXml can save through it without
        /// Initialize building it.
        /// </summary>
        public static DataService Data = new DataService();
        /// <summary>
        /// Shared scratch state for the scan. It is reset to false for each element that has an id
        /// attribute and set to true only when that element is added, so after a scan it reflects
        /// only the last such element read.
        /// </summary>
        static public bool IsInstalled;
        #endregion
        #region Constructor
        /// <summary>
        /// The setter only swaps the reference and raises no change notification, so anything bound
        /// to the old collection keeps showing the old items. Adding to the current collection is
        /// what notifies its observers.
        /// </summary>
        static public ObservableCollection<GPDetail> GPDetails
        {
            get { return _gpDetalıleri; }
            set
            {
                _gpDetalıleri = value;
            }
        }
        /// <summary>
        /// Builds fresh state and runs the start-up steps in a fixed order. A second call clears
        /// the mod list by replacing GPDetails with a new empty collection before the next scan
        /// starts.
        /// </summary>
        static public void Initialize()
        {
            Settings = new ESettings();
            ExtraSettingsData = new ExtraSettings();
            Errors = new ErrorHelper();
            IsExiting = false;
            // The collection has to exist before LoadModsAsync, because the scan adds to it and
            // never creates it.
            GPDetails = new ObservableCollection<GPDetail>();
            // The task is not awaited. LoadModsAsync returns at its first await, before it reads
            // GamePath, so InitializePaths below runs while the scan waits out its delay. The scan
            // relies on GamePath being set by the time it resumes. Exceptions raised inside the
            // scan are stored in the discarded task instead of reaching this method.
            LoadModsAsync();
            // The paths must be set before EnsureCoreXml, which stores CorePath in the default
            // core entry it writes.
            InitializePaths();
            // Any exception from reading or writing the core file propagates out of Initialize,
            // and then GetSystemInfo and the admin check after it do not run.
            EnsureCoreXml();
            // The return value is discarded here. The call is made for the SystemInfo field it
            // sets.
            GetSystemInfo();
            AdminHelper.IsRunningAsAdmin(false);
        }

        private static void InitializePaths()
        {
            // Both values come straight from Strings with no existence check. A missing game
            // folder first shows up when the scan enumerates GamePath.
            GamePath = Strings.GamePath();
            DataPath = Strings.DataPath();
            CorePath = System.IO.Path.Combine(GamePath, Strings.CoreId(), Strings.CoreFolder());
        }

        /// <summary>
        /// Guarantees that the core XML file exists and is not empty by writing a default core
        /// entry. The file is left alone when it already has any content, whether or not that
        /// content parses.
        /// </summary>
        private static void EnsureCoreXml()
        {
            // First case: the file does not exist at all.
            if (!System.IO.File.Exists(FFC.CoreXmlPath()))
            {
                // The arguments follow the same order as the GPDetail calls in LoadModsAsync: id,
                // path, name, then CoreTag in the version slot, homepage, installed flag set to
                // true, cloud path, size, update, release date, language and requirements, with
                // the last five fields left empty.
                GPDetail oGPDetail = new GPDetail
                (
                    Strings.CoreId(),
                    CorePath,
                    Strings.CoreName(),
                    Strings.CoreTag(),
                    string.Empty,
                    true,
                    string.Empty,
                    string.Empty,
                    Strings.CoreUpdate(),
                    Strings.CoreReleaseDate(),
                    Strings.CoreLanguage(),
                    Strings.CoreRequirements(),
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty
                );
                // After this save, the emptiness check below reads the new file, so the second
                // write normally does not happen.
                Data.SaveNewModeXml(oGPDetail, FFC.CoreXmlPath());
            }
            // Second case: a file that exists but holds zero characters. This check also runs
            // right after the first block. ReadAllText throws if the file is still missing, for
            // example when the save did not create it, and that exception leaves Initialize.
            if ((System.IO.File.ReadAllText(FFC.CoreXmlPath())).Length == 0)
            {
                GPDetail oGPDetail = new GPDetail
                (
                    Strings.CoreId(),
                    CorePath,
                    Strings.CoreName(),
                    Strings.CoreTag(),
                    string.Empty,
                    true,
                    string.Empty,
                    string.Empty,
                    Strings.CoreUpdate(),
                    Strings.CoreReleaseDate(),
                    Strings.CoreLanguage(),
                    Strings.CoreRequirements(),
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty
                );
                // Writing the same default over an empty file restores a readable core entry.
                // Content that is present but malformed is not checked and stays as it is.
                Data.SaveNewModeXml(oGPDetail, FFC.CoreXmlPath());
            }
        }
        #endregion
        /// <summary>
        /// Runs the WMI query from Strings and copies the named property of each returned row into
        /// SystemInfo, so with several rows the last one wins. With no rows, SystemInfo keeps its
        /// previous value and that value is returned. A null property gives null, and a non-string
        /// value makes the cast throw InvalidCastException.
        /// </summary>
        public static string GetSystemInfo()
        {
            string oSearcher = Strings.WmiQuery();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(oSearcher);
            // Get runs the query and blocks until the matching objects are collected.
            ManagementObjectCollection results = searcher.Get();
            foreach (ManagementObject result in results)
            {
                SystemInfo = (string)result[Strings.WmiProperty()];
            }
            return SystemInfo;
        }

        /// <summary>
        /// Marks the application as exiting, tries to start the installer, and then shuts down
        /// whether or not the start succeeded. The installer path is resolved against the current
        /// working directory, which can differ from the executable's folder. Only access-denied and
        /// Win32 start failures are caught. Any other exception skips the shutdown and leaves
        /// IsExiting set.
        /// </summary>
        static public void RunInstaller()
        {
            // Set first, so the flag is already true when the shutdown below runs. It stays true
            // even if starting the installer fails.
            IsExiting = true;
            string oCurrentPath = Directory.GetCurrentDirectory();
            string oInstallerPath = Path.Combine(oCurrentPath, Strings.InstallerFile());
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = oInstallerPath;
                process.StartInfo.ErrorDialog = true;
                // Process.Start throws Win32Exception when the file is missing or cannot be run,
                // and the filter below turns that into an access-error report.
                process.Start();
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is Win32Exception)
            {
                // The message and the full path are passed on together, so the report names
                // exactly which file could not be started.
                Errors.AccessError(ex.Message, oInstallerPath);
            }
            // Reached both after a successful start and after a reported error. The started
            // installer is a separate process and is not stopped by this shutdown.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Follows the same sequence as RunInstaller with the maintenance program: set IsExiting,
        /// start the file from the current working directory, report access or Win32 failures, then
        /// shut down.
        /// </summary>
        static public void RunMaintenance()
        {
            IsExiting = true;
            string oCurrentPath = Directory.GetCurrentDirectory();
            // As with the installer, the program is looked up in the current working directory,
            // not beside the executable.
            string oMaintainancePath = Path.Combine(oCurrentPath, Strings.MaintenanceFile());
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = oMaintainancePath;
                process.StartInfo.ErrorDialog = true;
                process.Start();
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is Win32Exception)
            {
                // Reporting the failure does not cancel the exit. The shutdown below still runs.
                Errors.AccessError(ex.Message, oMaintainancePath);
            }
            // Runs even when the maintenance program failed to start, so in that case the user is
            // left with only the error report.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Shuts down without setting IsExiting, unlike the two launch methods, so code that reads
        /// that flag cannot tell a plain exit from one that started another program.
        /// </summary>
        static public void Exit()
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Scans GamePath recursively and turns installed XML elements into GPDetail entries. Each
        /// path is tested against four markers in turn, and each marker it contains runs the same
        /// parse. oVFFs collects the path of every file that produced an installed entry and is
        /// used to skip files in nearby folders. The method never clears GPDetails, so running it
        /// again without Initialize appends a second copy of every entry.
        /// </summary>
        static public async Task LoadModsAsync()
        {
            // The one-millisecond delay makes the method return to its caller before any file
            // work. The rest of the method runs as a continuation.
            await Task.Delay(1);
            // The whole file list is built before parsing starts, so files created during the scan
            // are not picked up. EnumerateFiles throws if GamePath is null, missing or not
            // accessible, and nothing here catches that, so the scan then ends with no entries.
            // The enumeration order comes from the file system, and it decides which of two
            // neighbouring files is recorded first and so which one is skipped.
            List<string> oMods = new List<string>(Directory.EnumerateFiles(GamePath, Strings.ModFilePattern(), SearchOption.AllDirectories));
            // Gains one copy of a file's path per installed element in that file, so a file with
            // three installed elements appears three times. Only Contains is used on the list, so
            // the repeats change nothing.
            List<string> oVFFs = new List<string>();

            // ePath always lies under its own outerPath. Once a file is recorded, any later marker
            // block for the same path finds outerPath in oVFFs and skips it. For a path that holds
            // both the first and the second marker, the second block adds nothing if the first one
            // already recorded the file.
            foreach (var ePath in oMods)
            {
                // The marker tests are plain, case-sensitive substring checks on the full path, so
                // a marker can match a folder name as well as a file name.
                if (ePath.Contains(Strings.FirstModMarker()))
                {
                    // While nothing is recorded, the file is parsed directly in the else branch.
                    // The nearness check applies only after the first installed entry has been
                    // found.
                    if (oVFFs.Count > 0)
                    {
                        // innerPath is the file's own folder and outerPath is the folder above it.
                        // For G\mods\a\m.xml they are G\mods\a and G\mods.
                        string innerPath = Path.GetDirectoryName(ePath);
                        string outerPath = Path.GetDirectoryName(innerPath);
                        // Starts true and can only turn false.
                        bool cResult = true;

                        // cResult becomes false as soon as any recorded path contains outerPath.
                        // So the file is parsed only when no recorded path contains outerPath.
                        // Example: with recorded "G\a\c\y.xml" and "G\d\z.xml", outerPath "G\a"
                        // is skipped, because the first path contains it.
                        // The check is a plain substring match, not a folder-boundary match.
                        foreach (var vPath in oVFFs)
                        {
                            if (!vPath.Contains(outerPath))
                            {
                                continue;
                            }
                            else
                            {
                                // Setting the flag again on later matches changes nothing, so the
                                // loop gives the same answer as testing whether any recorded path
                                // matches.
                                cResult = false;
                            }
                        }
                        // Because the grandparent folder is tested, the skip reaches sibling
                        // folders. With G\mods\a\m.xml recorded, a later G\mods\b\n.xml has
                        // outerPath G\mods, which the recorded path contains, so it is skipped as
                        // well.
                        if (cResult)
                        {
                            try
                            {
                                // Whitespace and comment nodes are dropped, so Read stops only on
                                // content nodes. CloseInput makes the reader close the file stream
                                // it opened once the reader is closed.
                                XmlReaderSettings oSettings = new XmlReaderSettings();
                                oSettings.IgnoreWhitespace = true;
                                oSettings.IgnoreComments = true;
                                oSettings.CloseInput = true;
                                // Create opens the file itself. A missing file throws
                                // FileNotFoundException, which is an IOException, and the handler
                                // below reports it.
                                XmlReader reader = XmlReader.Create(ePath, oSettings);

                                // Every element in the document is examined, not only the root, so
                                // one file can yield several entries.
                                while (reader.Read())
                                {
                                    // IsStartElement is true for both start tags and empty
                                    // elements, so a self-closing element with attributes is read
                                    // too.
                                    if (reader.IsStartElement())
                                    {
                                        // MoveToAttribute returns false when the element has no id
                                        // attribute, so such elements are ignored. When it returns
                                        // true, the reader sits on that attribute and the
                                        // following GetAttribute calls read the same element.
                                        if (reader.MoveToAttribute(Strings.AttrId()))
                                        {
                                            // The id attribute was just found, so this value can
                                            // be an empty string but is not null.
                                            string mID = reader.GetAttribute(Strings.AttrId());
                                            // Relative paths are resolved under GamePath. A null
                                            // path attribute makes Path.Combine throw
                                            // ArgumentNullException, which the handler below
                                            // reports like a malformed file.
                                            string mPath = Path.Combine(GamePath, reader.GetAttribute(Strings.AttrPath()));
                                            // Attributes other than id and path may be absent.
                                            // GetAttribute then returns null, and those nulls are
                                            // passed into GPDetail unchanged.
                                            string mName = reader.GetAttribute(Strings.AttrName());
                                            string mVersion = reader.GetAttribute(Strings.AttrVersion());
                                            string mHomepage = reader.GetAttribute(Strings.AttrHomepage());
                                            string mCloudPath = reader.GetAttribute(Strings.AttrCloudPath());
                                            string mSize = reader.GetAttribute(Strings.AttrSize());
                                            string mUpdate = reader.GetAttribute(Strings.AttrUpdate());
                                            string mReleaseDate = reader.GetAttribute(Strings.AttrReleaseDate());
                                            string mLanguage = reader.GetAttribute(Strings.AttrLanguage());
                                            string mRequirements = reader.GetAttribute(Strings.AttrRequirements());
                                            string mLastDateOfModification = reader.GetAttribute(Strings.AttrLastModified());
                                            string mAddtionalInfo = reader.GetAttribute(Strings.AttrAdditionalInfo());
                                            string mGuide = reader.GetAttribute(Strings.AttrGuide());
                                            string mMD5 = reader.GetAttribute(Strings.AttrMD5());
                                            // The installeds attribute is read as a plain string
                                            // and stored as it is. It is separate from the
                                            // installed flag tested below.
                                            string mInstalleds = reader.GetAttribute(Strings.AttrInstalleds());
                                            // Reset for every element that has an id, so an
                                            // element not marked installed leaves the field false.
                                            IsInstalled = false;
                                            // If the installed attribute is missing, the element
                                            // counts as not installed. Only an exact
                                            // match with TrueValue counts as installed.
                                            if (string.Equals(reader.GetAttribute(Strings.AttrInstalled()), Strings.TrueValue()))
                                            {
                                                // Recorded once per installed element. From here on,
                                                // this file and the files in neighbouring folders
                                                // are skipped by the later nearness checks.
                                                oVFFs.Add(ePath);
                                                IsInstalled = true;
                                                // IsInstalled is always true at this point, so every
                                                // entry the scan adds is marked installed, and
                                                // elements not marked installed never reach
                                                // GPDetails. Each Add raises CollectionChanged on
                                                // the collection.
                                                GPDetails.Add(new GPDetail(mID, mPath, mName, mVersion, mHomepage, IsInstalled, mCloudPath, mSize, mUpdate, mReleaseDate, mLanguage, mRequirements, mLastDateOfModification, mAddtionalInfo, mGuide, mMD5, mInstalleds));
                                            }
                                        }
                                    }
                                }
                                // Close and Dispose run only when the whole file parsed. Entries
                                // added before a parse error stay in GPDetails, and their file
                                // stays recorded.
                                reader.Close();
                                reader.Dispose();
                                oSettings = null;
                                reader = null;
                            }
                            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
                            {
                                 // Only these three exception families are handled, and the
                                 // foreach then moves on to the next path. Any other exception
                                 // during parsing, such as UnauthorizedAccessException from
                                 // opening the file, leaves the scan and ends it early.
                                 Errors.IOError(ex.Message, ePath);
                            }

                        }
                    }
                    else
                    {
                        // The parse is the same as in the checked branch, without the nearness
                        // test. The first installed entry of the whole scan is always found
                        // through one of these unchecked branches.
                        try
                        {
                            XmlReaderSettings oSettings = new XmlReaderSettings();
                            oSettings.IgnoreWhitespace = true;
                            oSettings.IgnoreComments = true;
                            oSettings.CloseInput = true;
                            XmlReader reader = XmlReader.Create(ePath, oSettings);

                            while (reader.Read())
                            {
                                if (reader.IsStartElement())
                                {
                                    if (reader.MoveToAttribute(Strings.AttrId()))
                                    {
                                        string mID = reader.GetAttribute(Strings.AttrId());
                                        // A path attribute that is itself rooted replaces GamePath
                                        // entirely, because Path.Combine keeps only the last
                                        // rooted part.
                                        string mPath = Path.Combine(GamePath, reader.GetAttribute(Strings.AttrPath()));
                                        string mName = reader.GetAttribute(Strings.AttrName());
                                        string mVersion = reader.GetAttribute(Strings.AttrVersion());
                                        string mHomepage = reader.GetAttribute(Strings.AttrHomepage());
                                        string mCloudPath = reader.GetAttribute(Strings.AttrCloudPath());
                                        string mSize = reader.GetAttribute(Strings.AttrSize());
                                        string mUpdate = reader.GetAttribute(Strings.AttrUpdate());
                                        string mReleaseDate = reader.GetAttribute(Strings.AttrReleaseDate());
                                        string mLanguage = reader.GetAttribute(Strings.AttrLanguage());
                                        string mRequirements = reader.GetAttribute(Strings.AttrRequirements());
                                        string mLastDateOfModification = reader.GetAttribute(Strings.AttrLastModified());
                                        string mAddtionalInfo = reader.GetAttribute(Strings.AttrAdditionalInfo());
                                        string mGuide = reader.GetAttribute(Strings.AttrGuide());
                                        string mMD5 = reader.GetAttribute(Strings.AttrMD5());
                                        string mInstalleds = reader.GetAttribute(Strings.AttrInstalleds());
                                        IsInstalled = false;
                                        // The test is exact and case-sensitive, as in the checked
                                        // branch, so a value that differs from TrueValue only in
                                        // letter case counts as not installed.
                                        if (string.Equals(reader.GetAttribute(Strings.AttrInstalled()), Strings.TrueValue()))
                                        {
                                            // After this first recording, later files go through
                                            // the checked branch of every marker block.
                                            oVFFs.Add(ePath);
                                            IsInstalled = true;
                                            GPDetails.Add(new GPDetail(mID, mPath, mName, mVersion, mHomepage, IsInstalled, mCloudPath, mSize, mUpdate, mReleaseDate, mLanguage, mRequirements, mLastDateOfModification, mAddtionalInfo, mGuide, mMD5, mInstalleds));
                                        }
                                    }
                                }
                            }
                            reader.Close();
                            reader.Dispose();
                            oSettings = null;
                            reader = null;
                        }
                        catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
                        {
                            // A file that fails here is not recorded, so a later marker block that
                            // matches the same path parses it again and reports the same error
                            // again.
                            Errors.IOError(ex.Message, ePath);
                        }

                    }
                }
                // Second marker. The steps are the same as in the first-marker block. This test
                // runs even when the first block already handled the path. A file that fails to
                // parse before any installed element is found is reported once for each marker its
                // path contains.
                if (ePath.Contains(Strings.SecondModMarker()))
                {
                    // oVFFs is shared across all four blocks, so entries recorded by the
                    // first-marker block already count here.
                    if (oVFFs.Count > 0)
                    {
                        string innerPath = Path.GetDirectoryName(ePath);
                        // The same grandparent rule applies. A file directly under GamePath\x has
                        // outerPath GamePath, which every recorded path under GamePath contains,
                        // so such a file is skipped once anything is recorded.
                        string outerPath = Path.GetDirectoryName(innerPath);

                        bool cResult = true;
                        foreach (var vPath in oVFFs)
                        {
                            if (!vPath.Contains(outerPath))
                            {
                                continue;
                            }
                            else
                            {
                                cResult = false;
                            }
                        }
                        // Parsed only when no recorded path contains this file's grandparent
                        // folder.
                        if (cResult)
                        {
                            try
                            {
                                XmlReaderSettings oSettings = new XmlReaderSettings();
                                oSettings.IgnoreWhitespace = true;
                                oSettings.IgnoreComments = true;
                                oSettings.CloseInput = true;
                                XmlReader reader = XmlReader.Create(ePath, oSettings);

                                while (reader.Read())
                                {
                                    if (reader.IsStartElement())
                                    {
                                        if (reader.MoveToAttribute(Strings.AttrId()))
                                        {
                                            string mID = reader.GetAttribute(Strings.AttrId());
                                            // Relative path attributes resolve under GamePath, the
                                            // same as in the first-marker block.
                                            string mPath = Path.Combine(GamePath, reader.GetAttribute(Strings.AttrPath()));
                                            string mName = reader.GetAttribute(Strings.AttrName());
                                            string mVersion = reader.GetAttribute(Strings.AttrVersion());
                                            string mHomepage = reader.GetAttribute(Strings.AttrHomepage());
                                            string mCloudPath = reader.GetAttribute(Strings.AttrCloudPath());
                                            string mSize = reader.GetAttribute(Strings.AttrSize());
                                            string mUpdate = reader.GetAttribute(Strings.AttrUpdate());
                                            string mReleaseDate = reader.GetAttribute(Strings.AttrReleaseDate());
                                            string mLanguage = reader.GetAttribute(Strings.AttrLanguage());
                                            string mRequirements = reader.GetAttribute(Strings.AttrRequirements());
                                            string mLastDateOfModification = reader.GetAttribute(Strings.AttrLastModified());
                                            string mAddtionalInfo = reader.GetAttribute(Strings.AttrAdditionalInfo());
                                            string mGuide = reader.GetAttribute(Strings.AttrGuide());
                                            string mMD5 = reader.GetAttribute(Strings.AttrMD5());
                                            string mInstalleds = reader.GetAttribute(Strings.AttrInstalleds());
                                            IsInstalled = false;
                                            if (string.Equals(reader.GetAttribute(Strings.AttrInstalled()), Strings.TrueValue()))
                                            {
                                                // Recording here also blocks the third and core-tag
                                                // blocks from parsing this same path again.
                                                oVFFs.Add(ePath);
                                                IsInstalled = true;
                                                GPDetails.Add(new GPDetail(mID, mPath, mName, mVersion, mHomepage, IsInstalled, mCloudPath, mSize, mUpdate, mReleaseDate, mLanguage, mRequirements, mLastDateOfModification, mAddtionalInfo, mGuide, mMD5, mInstalleds));
                                            }
                                        }
                                    }
                                }
                                reader.Close();
                                reader.Dispose();
                                oSettings = null;
                                reader = null;
                            }
                            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
                            {
                                // The error is reported per file, and the scan continues with the
                                // next marker test for the same path.
                                Errors.IOError(ex.Message, ePath);
                            }
                        }
                    }
                    else
                    {
                        // No installed entry has been found by any earlier file or block, so this
                        // file is parsed without the nearness check.
                        try
                        {
                            XmlReaderSettings oSettings = new XmlReaderSettings();
                            oSettings.IgnoreWhitespace = true;
                            oSettings.IgnoreComments = true;
                            oSettings.CloseInput = true;
                            XmlReader reader = XmlReader.Create(ePath, oSettings);

                            while (reader.Read())
                            {
                                if (reader.IsStartElement())
                                {
                                    if (reader.MoveToAttribute(Strings.AttrId()))
                                    {
                                        string mID = reader.GetAttribute(Strings.AttrId());
                                        // The same relative-path resolution. A rooted path
                                        // attribute is kept as it is.
                                        string mPath = Path.Combine(GamePath, reader.GetAttribute(Strings.AttrPath()));
                                        string mName = reader.GetAttribute(Strings.AttrName());
                                        string mVersion = reader.GetAttribute(Strings.AttrVersion());
                                        string mHomepage = reader.GetAttribute(Strings.AttrHomepage());
                                        string mCloudPath = reader.GetAttribute(Strings.AttrCloudPath());
                                        string mSize = reader.GetAttribute(Strings.AttrSize());
                                        string mUpdate = reader.GetAttribute(Strings.AttrUpdate());
                                        string mReleaseDate = reader.GetAttribute(Strings.AttrReleaseDate());
                                        string mLanguage = reader.GetAttribute(Strings.AttrLanguage());
                                        string mRequirements = reader.GetAttribute(Strings.AttrRequirements());
                                        string mLastDateOfModification = reader.GetAttribute(Strings.AttrLastModified());
                                        string mAddtionalInfo = reader.GetAttribute(Strings.AttrAdditionalInfo());
                                        string mGuide = reader.GetAttribute(Strings.AttrGuide());
                                        string mMD5 = reader.GetAttribute(Strings.AttrMD5());
                                        string mInstalleds = reader.GetAttribute(Strings.AttrInstalleds());
                                        IsInstalled = false;
                                        if (string.Equals(reader.GetAttribute(Strings.AttrInstalled()), Strings.TrueValue()))
                                        {
                                            // This is the first recording of the scan, and it
                                            // turns on the nearness check for every later file.
                                            oVFFs.Add(ePath);
                                            IsInstalled = true;
                                            GPDetails.Add(new GPDetail(mID, mPath, mName, mVersion, mHomepage, IsInstalled, mCloudPath, mSize, mUpdate, mReleaseDate, mLanguage, mRequirements, mLastDateOfModification, mAddtionalInfo, mGuide, mMD5, mInstalleds));
                                        }
                                    }
                                }
                            }
                            reader.Close();
                            reader.Dispose();
                            oSettings = null;
                            reader = null;
                        }
                        catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
                        {
                            // Only IO, XML and argument errors are reported here. Others end the
                            // scan.
                            Errors.IOError(ex.Message, ePath);
                        }
                    }
                }
                // Third marker. The parse and the recording are the same again, and a path already
                // recorded by the first or second block is skipped because its own outerPath is
                // found in oVFFs.
                if (ePath.Contains(Strings.ThirdModMarker()))
                {
                    // Any installed entry recorded earlier in the scan, by any marker, enables the
                    // nearness check here.
                    if (oVFFs.Count > 0)
                    {
                        string innerPath = Path.GetDirectoryName(ePath);
                        // outerPath is two folder levels above the file, the same as in the other
                        // blocks.
                        string outerPath = Path.GetDirectoryName(innerPath);

                        bool cResult = true;
                        foreach (var vPath in oVFFs)
                        {
                            if (!vPath.Contains(outerPath))
                            {
                                continue;
                            }
                            else
                            {
                                cResult = false;
                            }
                        }
                        if (cResult)
                        {
                            try
                            {
                                XmlReaderSettings oSettings = new XmlReaderSettings();
                                oSettings.IgnoreWhitespace = true;
                                oSettings.IgnoreComments = true;
                                oSettings.CloseInput = true;
                                // The reader is created per file, with the same whitespace,
                                // comment and close settings as the other blocks.
                                XmlReader reader = XmlReader.Create(ePath, oSettings);

                                while (reader.Read())
                                {
                                    if (reader.IsStartElement())
                                    {
                                        if (reader.MoveToAttribute(Strings.AttrId()))
                                        {
                                            string mID = reader.GetAttribute(Strings.AttrId());
                                            string mPath = Path.Combine(GamePath, reader.GetAttribute(Strings.AttrPath()));
                                            string mName = reader.GetAttribute(Strings.AttrName());
                                            string mVersion = reader.GetAttribute(Strings.AttrVersion());
                                            string mHomepage = reader.GetAttribute(Strings.AttrHomepage());
                                            string mCloudPath = reader.GetAttribute(Strings.AttrCloudPath());
                                            string mSize = reader.GetAttribute(Strings.AttrSize());
                                            string mUpdate = reader.GetAttribute(Strings.AttrUpdate());
                                            string mReleaseDate = reader.GetAttribute(Strings.AttrReleaseDate());
                                            string mLanguage = reader.GetAttribute(Strings.AttrLanguage());
                                            string mRequirements = reader.GetAttribute(Strings.AttrRequirements());
                                            string mLastDateOfModification = reader.GetAttribute(Strings.AttrLastModified());
                                            string mAddtionalInfo = reader.GetAttribute(Strings.AttrAdditionalInfo());
                                            string mGuide = reader.GetAttribute(Strings.AttrGuide());
                                            string mMD5 = reader.GetAttribute(Strings.AttrMD5());
                                            string mInstalleds = reader.GetAttribute(Strings.AttrInstalleds());
                                            IsInstalled = false;
                                            // The same exact, case-sensitive comparison. A missing
                                            // attribute counts as not installed here as well.
                                            if (string.Equals(reader.GetAttribute(Strings.AttrInstalled()), Strings.TrueValue()))
                                            {
                                                oVFFs.Add(ePath);
                                                IsInstalled = true;
                                                GPDetails.Add(new GPDetail(mID, mPath, mName, mVersion, mHomepage, IsInstalled, mCloudPath, mSize, mUpdate, mReleaseDate, mLanguage, mRequirements, mLastDateOfModification, mAddtionalInfo, mGuide, mMD5, mInstalleds));
                                            }
                                        }
                                    }
                                }
                                reader.Close();
                                reader.Dispose();
                                oSettings = null;
                                reader = null;
                            }
                            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
                            {
                                 // The rest of this file is abandoned, but entries added before
                                 // the error stay in GPDetails.
                                 Errors.IOError(ex.Message, ePath);
                            }

                        }
                    }
                    else
                    {
                        // The unchecked parse, reached only while oVFFs is still empty.
                        try
                        {
                            XmlReaderSettings oSettings = new XmlReaderSettings();
                            oSettings.IgnoreWhitespace = true;
                            oSettings.IgnoreComments = true;
                            oSettings.CloseInput = true;
                            XmlReader reader = XmlReader.Create(ePath, oSettings);

                            while (reader.Read())
                            {
                                if (reader.IsStartElement())
                                {
                                    if (reader.MoveToAttribute(Strings.AttrId()))
                                    {
                                        string mID = reader.GetAttribute(Strings.AttrId());
                                        string mPath = Path.Combine(GamePath, reader.GetAttribute(Strings.AttrPath()));
                                        string mName = reader.GetAttribute(Strings.AttrName());
                                        string mVersion = reader.GetAttribute(Strings.AttrVersion());
                                        string mHomepage = reader.GetAttribute(Strings.AttrHomepage());
                                        string mCloudPath = reader.GetAttribute(Strings.AttrCloudPath());
                                        string mSize = reader.GetAttribute(Strings.AttrSize());
                                        string mUpdate = reader.GetAttribute(Strings.AttrUpdate());
                                        string mReleaseDate = reader.GetAttribute(Strings.AttrReleaseDate());
                                        string mLanguage = reader.GetAttribute(Strings.AttrLanguage());
                                        string mRequirements = reader.GetAttribute(Strings.AttrRequirements());
                                        string mLastDateOfModification = reader.GetAttribute(Strings.AttrLastModified());
                                        string mAddtionalInfo = reader.GetAttribute(Strings.AttrAdditionalInfo());
                                        string mGuide = reader.GetAttribute(Strings.AttrGuide());
                                        string mMD5 = reader.GetAttribute(Strings.AttrMD5());
                                        string mInstalleds = reader.GetAttribute(Strings.AttrInstalleds());
                                        IsInstalled = false;
                                        // An element without the installed attribute is treated as
                                        // not installed and is skipped.
                                        if (string.Equals(reader.GetAttribute(Strings.AttrInstalled()), Strings.TrueValue()))
                                        {
                                            oVFFs.Add(ePath);
                                            IsInstalled = true;
                                            GPDetails.Add(new GPDetail(mID, mPath, mName, mVersion, mHomepage, IsInstalled, mCloudPath, mSize, mUpdate, mReleaseDate, mLanguage, mRequirements, mLastDateOfModification, mAddtionalInfo, mGuide, mMD5, mInstalleds));
                                        }
                                    }
                                }
                            }
                            reader.Close();
                            reader.Dispose();
                            oSettings = null;
                            reader = null;
                        }
                        catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
                        {
                            // This report carries the message and the failing path, and the scan
                            // then moves on.
                            Errors.IOError(ex.Message, ePath);
                        }

                    }
                }
                // The same CoreTag that EnsureCoreXml writes into the version slot of the default
                // core entry also serves as the fourth path marker here.
                if (ePath.Contains(Strings.CoreTag()))
                {
                    // As in the other blocks, the nearness check applies only once something has
                    // been recorded.
                    if (oVFFs.Count > 0)
                    {
                        string innerPath = Path.GetDirectoryName(ePath);
                        // The grandparent folder of the file, compared by substring against every
                        // recorded path.
                        string outerPath = Path.GetDirectoryName(innerPath);

                        bool cResult = true;
                        foreach (var vPath in oVFFs)
                        {
                            if (!vPath.Contains(outerPath))
                            {
                                continue;
                            }
                            else
                            {
                                cResult = false;
                            }
                        }
                        if (cResult)
                        {
                            try
                            {
                                XmlReaderSettings oSettings = new XmlReaderSettings();
                                oSettings.IgnoreWhitespace = true;
                                oSettings.IgnoreComments = true;
                                oSettings.CloseInput = true;
                                XmlReader reader = XmlReader.Create(ePath, oSettings);

                                while (reader.Read())
                                {
                                    if (reader.IsStartElement())
                                    {
                                        if (reader.MoveToAttribute(Strings.AttrId()))
                                        {
                                            string mID = reader.GetAttribute(Strings.AttrId());
                                            // Path attributes resolve under GamePath here as well.
                                            string mPath = Path.Combine(GamePath, reader.GetAttribute(Strings.AttrPath()));
                                            string mName = reader.GetAttribute(Strings.AttrName());
                                            string mVersion = reader.GetAttribute(Strings.AttrVersion());
                                            string mHomepage = reader.GetAttribute(Strings.AttrHomepage());
                                            string mCloudPath = reader.GetAttribute(Strings.AttrCloudPath());
                                            string mSize = reader.GetAttribute(Strings.AttrSize());
                                            string mUpdate = reader.GetAttribute(Strings.AttrUpdate());
                                            string mReleaseDate = reader.GetAttribute(Strings.AttrReleaseDate());
                                            string mLanguage = reader.GetAttribute(Strings.AttrLanguage());
                                            string mRequirements = reader.GetAttribute(Strings.AttrRequirements());
                                            string mLastDateOfModification = reader.GetAttribute(Strings.AttrLastModified());
                                            string mAddtionalInfo = reader.GetAttribute(Strings.AttrAdditionalInfo());
                                            string mGuide = reader.GetAttribute(Strings.AttrGuide());
                                            string mMD5 = reader.GetAttribute(Strings.AttrMD5());
                                            string mInstalleds = reader.GetAttribute(Strings.AttrInstalleds());
                                            IsInstalled = false;
                                            if (string.Equals(reader.GetAttribute(Strings.AttrInstalled()), Strings.TrueValue()))
                                            {
                                                // Recorded before the entry is added, like in the
                                                // other blocks.
                                                oVFFs.Add(ePath);
                                                IsInstalled = true;
                                                GPDetails.Add(new GPDetail(mID, mPath, mName, mVersion, mHomepage, IsInstalled, mCloudPath, mSize, mUpdate, mReleaseDate, mLanguage, mRequirements, mLastDateOfModification, mAddtionalInfo, mGuide, mMD5, mInstalleds));
                                            }
                                        }
                                    }
                                }
                                reader.Close();
                                reader.Dispose();
                                oSettings = null;
                                reader = null;
                            }
                            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
                            {
                                 // The scan continues with the next enumerated file after this
                                 // report.
                                 Errors.IOError(ex.Message, ePath);
                            }

                        }
                    }
                    else
                    {
                        // The last unchecked parse. It is reached only when no earlier file or
                        // block produced an installed entry.
                        try
                        {
                            XmlReaderSettings oSettings = new XmlReaderSettings();
                            oSettings.IgnoreWhitespace = true;
                            oSettings.IgnoreComments = true;
                            oSettings.CloseInput = true;
                            XmlReader reader = XmlReader.Create(ePath, oSettings);

                            while (reader.Read())
                            {
                                if (reader.IsStartElement())
                                {
                                    if (reader.MoveToAttribute(Strings.AttrId()))
                                    {
                                        string mID = reader.GetAttribute(Strings.AttrId());
                                        string mPath = Path.Combine(GamePath, reader.GetAttribute(Strings.AttrPath()));
                                        string mName = reader.GetAttribute(Strings.AttrName());
                                        string mVersion = reader.GetAttribute(Strings.AttrVersion());
                                        string mHomepage = reader.GetAttribute(Strings.AttrHomepage());
                                        string mCloudPath = reader.GetAttribute(Strings.AttrCloudPath());
                                        string mSize = reader.GetAttribute(Strings.AttrSize());
                                        string mUpdate = reader.GetAttribute(Strings.AttrUpdate());
                                        string mReleaseDate = reader.GetAttribute(Strings.AttrReleaseDate());
                                        string mLanguage = reader.GetAttribute(Strings.AttrLanguage());
                                        string mRequirements = reader.GetAttribute(Strings.AttrRequirements());
                                        string mLastDateOfModification = reader.GetAttribute(Strings.AttrLastModified());
                                        string mAddtionalInfo = reader.GetAttribute(Strings.AttrAdditionalInfo());
                                        string mGuide = reader.GetAttribute(Strings.AttrGuide());
                                        string mMD5 = reader.GetAttribute(Strings.AttrMD5());
                                        string mInstalleds = reader.GetAttribute(Strings.AttrInstalleds());
                                        IsInstalled = false;
                                        if (string.Equals(reader.GetAttribute(Strings.AttrInstalled()), Strings.TrueValue()))
                                        {
                                            oVFFs.Add(ePath);
                                            IsInstalled = true;
                                            // Entries from the core-tag block are added to the
                                            // same collection as those from the marker blocks, in
                                            // enumeration order.
                                            GPDetails.Add(new GPDetail(mID, mPath, mName, mVersion, mHomepage, IsInstalled, mCloudPath, mSize, mUpdate, mReleaseDate, mLanguage, mRequirements, mLastDateOfModification, mAddtionalInfo, mGuide, mMD5, mInstalleds));
                                        }
                                    }
                                }
                            }
                            reader.Close();
                            reader.Dispose();
                            oSettings = null;
                            reader = null;
                        }
                        catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
                        {
                            // The last handler in the loop body. After it, the foreach moves on to
                            // the next file path.
                            Errors.IOError(ex.Message, ePath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts whatever FFC.ConfigPath returns as a process. Unlike the launch methods, it
        /// catches every exception and shows it under the configuration error title, and the
        /// application keeps running either way.
        /// </summary>
        static public void OpenConfig()
        {
            try
            {
                Process process = new Process();
                // The path is used as it is, with no existence check. A missing file surfaces as
                // an exception from Start.
                process.StartInfo.FileName = FFC.ConfigPath();
                process.StartInfo.ErrorDialog = true;
                process.Start();
            }
            catch (Exception ex)
            {
                // Errors must already be assigned by Initialize, or this report itself throws a
                // NullReferenceException.
                Errors.GeneralError(ex.Message,Strings.ConfigErrorTitle());
            }
        }

    }
}
