/*
 * Starts up and shuts down the app around a set of static fields. SetUpDaltevia resets state and
 * builds the settings and helper objects. It then makes sure the profile folder and current
 * profile file exist, reads the current profile id, creates the command engine and plugin, and
 * starts a scan that it does not await, which fills Profiles from active profile files.
 * LoadCurrentProfile writes a default profile and copies the installed default profile tree when
 * no file under RootFolder carries the current id. Other members wrap the engine, type text into a
 * target window as key presses, and read a hardware id through WMI. The exit, restart and update
 * paths save settings as needed, may launch a helper executable from the working directory, and
 * shut the WPF application down.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using TorvoTra.ECORE;
using PluginManager.ECORE;
using TorvoTra.Models;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

using TorvoTra.Services;
using TorvoTra.Helpers;

using System.Management;

using System.Threading;
using InputManager;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace TorvoTra
{
    /// <summary>
    /// Static hub for the app's shared state: settings, the command engine, the game plugin and the
    /// list of game profiles. SetUpDaltevia must run before any other member is used, because most
    /// members read fields that only it assigns.
    /// </summary>
    static class DalteviaMain
    {
        /// <summary>
        /// ShowWindowAsync posts the show request to the window's own thread and returns without
        /// waiting for that window to handle it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(HandleRef hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        /// <summary>
        /// Writes the id of the process that owns the window into processId. GetProcessFromWindow
        /// ignores the returned thread id.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        /// <summary>
        /// Settings, Extras, Engine, Errors and Plugin are assigned only in SetUpDaltevia and stay
        /// null until it runs.
        /// </summary>
        public static ESettings Settings;
        public static ExtraSettings Extras;
        public static CmdEngine Engine;
        public static ErrorHelper Errors;
        /// <summary>
        /// Data is the only service built when the type initializes, so it exists before setup
        /// creates the other helpers.
        /// </summary>
        public static DataService Data = new DataService();
        /// <summary>
        /// Set by GetHardwareId to the property of the last WMI result. It keeps its previous
        /// value, null at first, when the query returns no objects.
        /// </summary>
        public static string HardwareId;
        public static GamePlugin Plugin;

        /// <summary>
        /// Copied from Settings.ActiveOnLoad near the end of setup.
        /// </summary>
        public static bool IsActive;
        /// <summary>
        /// CheckForUpdate and the three restart methods set this. ExitDaltevia reads it to decide
        /// whether to clear LastUpdateCheck and write the exit marker into E9.
        /// </summary>
        public static bool IsRestarting;

        /// <summary>
        /// Written only by ProfileExists when it finds a match; otherwise it keeps its earlier
        /// value.
        /// </summary>
        public static string FoundProfileId;
        public static bool IsInitialized;
        public static bool FlagA;
        public static bool FlagB;

        public static bool FlagC;
        public static bool FlagD;
        public static bool FlagE;

        public static string InfoC;
        /// <summary>
        /// Assigned by InitPaths. Every profile search, copy and relative profile path in this
        /// class is rooted here.
        /// </summary>
        public static string RootFolder;
        public static string InfoB;
        public static string PendingText;
        /// <summary>
        /// Built by InitPaths as RootFolder, default profile name and default subfolder. For
        /// example, root R, name N and subfolder S give R\N\S. All four default GPDetail records
        /// store this path.
        /// </summary>
        public static string DefaultProfileFolder;
        public static string InfoA;
        public static string InfoD;
        /// <summary>
        /// Read from the current profile file by LoadCurrentProfile. It stays null when no element
        /// there has the id attribute, and then ProfileExists can never match, because the ids it
        /// compares are non-null strings.
        /// </summary>
        public static string CurrentProfileId;
        public static bool FlagH;
        public static bool FlagI;
        public static string InfoE;
        public static int Counter;

        // Global GameProfiles
        public static ObservableCollection<GPDetail> Profiles { get; set; }
        /// <summary>
        /// ReadProfileFile overwrites this for every element that has an id, so after a scan it
        /// holds the result for the last such element read.
        /// </summary>
        public static bool ProfileActive;
        public static bool FlagF;
        public static bool FlagG;
        /// <summary>
        /// 9 is the Win32 SW_RESTORE show command, which un-minimizes a window and restores its
        /// earlier size and position.
        /// </summary>
        public const int RestoreCommand = 9;


        /// <summary>
        /// Order matters here. Settings comes first because later steps read it; paths come before
        /// the profile files; and the profile files come before the current profile is read.
        /// Profiles is created just before the background scan that adds to it.
        /// </summary>
        public static void SetUpDaltevia()
        {
            // All of these flags are reset to false on each setup, so nothing carries over from an
            // earlier run in the same process.
            FlagB = false;
            FlagC = false;
            FlagD = false;
            IsRestarting = false;
            FlagE = false;
            FlagA = false;

            Settings = new ESettings();


            Extras = new ExtraSettings();
            Errors = new ErrorHelper();
            // InitPaths must run before EnsureProfileFiles and LoadCurrentProfile, which both use
            // RootFolder and DefaultProfileFolder.
            InitPaths();
            EnsureProfileFiles();
            // LoadCurrentProfile opens the file outside its try block, so it depends on
            // EnsureProfileFiles having created the file first.
            LoadCurrentProfile();

            PendingText = string.Empty;
            // A stored LastJoyButton is handed to Extras.EL1 once and then cleared in Settings, so
            // it is passed along only on the first setup after it was saved.
            if (Settings.LastJoyButton != string.Empty)
            {
                Extras.EL1 = Settings.LastJoyButton;
                Settings.LastJoyButton = string.Empty;
            }

            Engine = new CmdEngine();

            Plugin = new GamePlugin(null);
            // The return value is dropped. The call is made only to fill the HardwareId field.
            GetHardwareId();

            // This reads Settings.CurrentAppWindow, which RestartKeepWindow saves before it
            // restarts. That is how the window that was in front before a restart comes back.
            RestoreLastWindow();

            // Exit state is false while running. Every exit path except CheckForUpdate, RunUpdater
            // and RestartKeepWindow sets it to true.
            WindowTools.SetExitState(false);
            IsInitialized = true;

            if (Settings.ActiveOnLoad)
            {
                IsActive = true;
            }
            else
            {
                IsActive = false;
            }


            // Each temp file is deleted on its own. An IOException is reported and the loop moves
            // on, so one locked file does not stop the others from being removed.
            foreach (string tempFile in Directory.GetFiles(AppPaths.TempFolder()))
            {

                try
                {
                    File.Delete(tempFile);
                }
                catch (IOException ex)
                {
                    Errors.IOError(ex.Message, tempFile);
                }
            }

            // Profiles must exist before the scan starts, because ReadProfileFile adds to it. The
            // returned task is not stored or awaited.
            Profiles = new ObservableCollection<GPDetail>();
            LoadProfilesAsync();
        }


        private static void InitPaths()
        {

            RootFolder = Strings.RootFolder();
            InfoA = Strings.InfoA();
            InfoB = Strings.InfoB();
            InfoC = Strings.InfoC();

            // The path is built from RootFolder, so RootFolder has to be assigned first, two lines
            // above.
            DefaultProfileFolder = Path.Combine(RootFolder, Strings.DefaultProfileName(), Strings.DefaultProfileSubfolder());
        }


        private static void EnsureProfileFiles()
        {

            // RootFolder lies in the data folder: making it makes both, before ProfileExists lists it.
            if (!Directory.Exists(RootFolder))
            {
                try
                {
                    Directory.CreateDirectory(RootFolder);
                }
                catch (IOException ex)
                {

                    Errors.IOError(ex.Message, RootFolder);
                }
            }


            // A missing current profile file is created holding the default profile record, so
            // that the reads that follow have a file to open.
            if (!File.Exists(AppPaths.CurrentProfileFile()))
            {
                GPDetail missingProfile = new GPDetail(Strings.DefaultProfileName(), DefaultProfileFolder,
                                                   Strings.DefaultArg3(), Strings.DefaultArg4(), string.Empty, true, string.Empty,
                                                    string.Empty, Strings.DefaultArg9(), Strings.DefaultArg10(), Strings.DefaultArg11(), Strings.DefaultArg12(),
                                                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Data.SaveNewModeXml(missingProfile, AppPaths.CurrentProfileFile());
            }


            // A file that exists but has zero characters gets the same default record. Without it,
            // the XML reader in LoadCurrentProfile would have no root element to read.
            if (File.ReadAllText(AppPaths.CurrentProfileFile()).Length == 0)
            {
                GPDetail emptyProfile = new GPDetail(Strings.DefaultProfileName(), DefaultProfileFolder,
                                                   Strings.DefaultArg3(), Strings.DefaultArg4(), string.Empty, true, string.Empty,
                                                    string.Empty, Strings.DefaultArg9(), Strings.DefaultArg10(), Strings.DefaultArg11(), Strings.DefaultArg12(),
                                                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Data.SaveNewModeXml(emptyProfile, AppPaths.CurrentProfileFile());
            }
        }


        /// <summary>
        /// Scans the current profile file for its id and then checks that some profile file under
        /// RootFolder carries the same id. If none does, it rewrites the current file with the
        /// default profile and copies the installed defaults into place. Only IOException is caught
        /// while reading.
        /// </summary>
        public static void LoadCurrentProfile()
        {

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.IgnoreWhitespace = true;
            readerSettings.IgnoreComments = true;
            readerSettings.CloseInput = true;

            XmlReader reader = XmlReader.Create(AppPaths.CurrentProfileFile(), readerSettings);

            try
            {


                // Every start element is checked, so the id of the last element that carries the
                // attribute wins. With ids a then b in the file, CurrentProfileId ends as b.
                while (reader.Read())
                {

                    if (reader.IsStartElement())
                    {

                        if (reader.MoveToAttribute(Strings.IdAttribute()))
                        {

                            CurrentProfileId = reader.GetAttribute(Strings.IdAttribute());
                        }
                    }
                }


                reader.Close();
                reader.Dispose();
            }

            catch (IOException ex)
            {

                Errors.IOError(ex.Message, AppPaths.CurrentProfileFile());
            }


            // ProfileExists also records FoundProfileId on a match. A false result means the
            // current id is not in any profile file under RootFolder.
            if (ProfileExists() == false)
            {

                GPDetail defaultProfile = new GPDetail(Strings.DefaultProfileName(), DefaultProfileFolder,
               Strings.DefaultArg3(), Strings.DefaultArg4(), string.Empty, true, string.Empty,
                string.Empty, Strings.DefaultArg9(), Strings.DefaultArg10(), Strings.DefaultArg11(), Strings.DefaultArg12(),
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

                Data.SaveNewModeXml(defaultProfile, AppPaths.CurrentProfileFile());


                // Pauses for 100 ms between rewriting the current profile file and copying the
                // default profiles.
                Thread.Sleep(100);
                CopyDefaultProfiles();
            }
        }


        /// <summary>
        /// Reads every file under RootFolder and its subfolders that matches the profile pattern.
        /// It returns true at the first element whose id equals CurrentProfileId, and false once
        /// all files are read with no match.
        /// </summary>
        public static Boolean ProfileExists()
        {

            IEnumerable<string> profileFiles = Directory.EnumerateFiles(RootFolder, Strings.ProfileSearchPattern(), SearchOption.AllDirectories);


            foreach (string profileFile in profileFiles)
            {

                try
                {

                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    readerSettings.IgnoreWhitespace = true;
                    readerSettings.IgnoreComments = true;
                    readerSettings.CloseInput = true;


                    XmlReader reader = XmlReader.Create(profileFile, readerSettings);


                    while (reader.Read())
                    {

                        if (reader.IsStartElement())
                        {

                            if (reader.MoveToAttribute(Strings.IdAttribute()))
                            {

                                // GetAttribute here returns a non-null string, because
                                // MoveToAttribute just succeeded. A null CurrentProfileId
                                // therefore never matches.
                                if (reader.GetAttribute(Strings.IdAttribute()) == CurrentProfileId)
                                {

                                    FoundProfileId = reader.GetAttribute(Strings.IdAttribute());
                                    return true;
                                }
                            }
                        }
                    }


                    reader.Close();
                    reader.Dispose();
                }
                catch (IOException ex)
                {

                    Errors.IOError(ex.Message, profileFile);
                }
            }

            return false;
        }


        /// <summary>
        /// Runs only when the default profile file is missing under RootFolder. It first mirrors
        /// the folder tree from the install folder, then copies every file, then resets the current
        /// profile file to the default record.
        /// </summary>
        public static void CopyDefaultProfiles()
        {

            string defaultProfileFile = Path.Combine(RootFolder, Strings.DefaultProfileName(), Strings.DefaultArg4(), Strings.DefaultProfileFile());

            if (!File.Exists(defaultProfileFile))
            {

                string sourceFolder = Path.Combine(AppPaths.InstallFolder(), Strings.DefaultProfileName());
                string targetFolder = Path.Combine(RootFolder, Strings.DefaultProfileName());


                // Target paths are made by replacing the source prefix with the target one. For
                // example, with source I\N and target R\N, the folder I\N\x\y becomes R\N\x\y.
                // Creating the folders before the files gives each copy an existing destination.
                foreach (string folder in Directory.GetDirectories(sourceFolder, Strings.AllFoldersPattern(), SearchOption.AllDirectories))
                {
                    try
                    {

                        Directory.CreateDirectory(folder.Replace(sourceFolder, targetFolder));
                    }
                    catch (IOException ex)
                    {


                        Errors.IOError(ex.Message, targetFolder);
                    }
                }

                foreach (string file in Directory.GetFiles(sourceFolder, Strings.AllFilesPattern(), SearchOption.AllDirectories))
                {
                    try
                    {
                        // Overwrite is true, so existing files in the target tree are replaced
                        // with the installed copies.
                        File.Copy(file, file.Replace(sourceFolder, targetFolder), true);
                    }
                    catch (IOException ex)
                    {
                        Errors.IOError(ex.Message, targetFolder);
                    }
                }

                GPDetail defaultProfile = new GPDetail(Strings.DefaultProfileName(), DefaultProfileFolder,
                                                   Strings.DefaultArg3(), Strings.DefaultArg4(), string.Empty, true, string.Empty,
                                                    string.Empty, Strings.DefaultArg9(), Strings.DefaultArg10(), Strings.DefaultArg11(), Strings.DefaultArg12(),
                                                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Data.SaveNewModeXml(defaultProfile, AppPaths.CurrentProfileFile());
            }
        }

        /// <summary>
        /// Only acts when Settings.ODDActive is set and a process name was saved.
        /// </summary>
        private static void RestoreLastWindow()
        {
            if (Settings.ODDActive)
            {
                if (Settings.CurrentAppWindow != string.Empty)
                {
                    FocusProcessWindow(Settings.CurrentAppWindow);
                }
            }
        }

        /// <summary>
        /// Uses the first process returned for the name. It restores that process's main window and
        /// then asks Windows to bring it to the foreground. Nothing happens when no process has
        /// that name.
        /// </summary>
        private static void FocusProcessWindow(string processName)
        {


            Process[] processes = Process.GetProcessesByName(processName);

            if (processes.Length > 0)
            {
                IntPtr windowHandle = IntPtr.Zero;
                windowHandle = processes[0].MainWindowHandle;

                ShowWindowAsync(new HandleRef(null, windowHandle), RestoreCommand);
                SetForegroundWindow(windowHandle);
            }
        }


        /// <summary>
        /// Returns true on every path. A plugin that fails to load is handled here: the dialog is
        /// shown, and after OK the current profile file is deleted and the app exits, so the next
        /// startup rebuilds that file with the default profile.
        /// </summary>
        public static bool LoadGamePlugin(string pluginName)
        {

            if (Plugin.LoadGamePlugin(pluginName) == false)
            {
                string message = Strings.PluginMissingMessage();
                string caption = Strings.PluginMissingCaption();
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(message, caption, buttons);

                if (result == DialogResult.OK)
                {
                    File.Delete(AppPaths.CurrentProfileFile());
                    ExitDaltevia();
                }
            }

            return true;
        }


        public static void RefreshEngine()
        {

            Engine.ExternalRefresh();
        }

        /// <summary>
        /// Creates the engine only when it is not already listening, so calling this twice does not
        /// build a second one.
        /// </summary>
        public static void StartEngine()
        {

            if (Engine.IsListening == true)
            {

                return;
            }

            Engine.CreateCmdEngine();
        }

        /// <summary>
        /// Disposes the engine only while it is listening, so repeated calls, including the one
        /// made from ExitDaltevia, do nothing.
        /// </summary>
        public static void StopEngine()
        {

            if (Engine.IsListening == false)
            {

                return;
            }
            else
            {

                Engine.DisposeCmdEngine();
            }
        }

        /// <summary>
        /// Passes straight through to the engine's SetGrammers, as FlushGrammars does to
        /// FlushGrammers.
        /// </summary>
        public static void SetGrammars()
        {

            Engine.SetGrammers();
        }

        public static void FlushGrammars()
        {

            Engine.FlushGrammers();
        }

        public static void ClearList()
        {

            Engine.CleardaList();
        }

        public static void ClearStoredKeys()
        {

            Engine.StoredKeys.Clear();
        }

        /// <summary>
        /// Focuses the target window once and then sends each character as a key down and key up,
        /// with 5 ms pauses. Characters that need Shift are wrapped in a left Shift press. Key
        /// names are parsed into Keys values with Enum.Parse, which throws when a converted name is
        /// not a Keys member.
        /// </summary>
        public static void TypeText(string text)
        {

            IntPtr targetWindow = WindowTools.GetTargetWindow();


            WindowTools.FocusWindow(targetWindow);

            foreach (char character in text)
            {

                // Any whitespace, including tabs and line breaks, is sent as a single Space key.
                if (Char.IsWhiteSpace(character) == true)
                {
                    // Space Key
                    Keyboard.KeyDown(Keys.Space);
                    Thread.Sleep(5);
                    Keyboard.KeyUp(Keys.Space);
                }

                else if (Char.IsLetter(character) == true)
                {

                    if (Char.IsUpper(character) == true)
                    {

                        string upperKey = ConvertKey.CapitolLetters(character.ToString());

                        // Hold Down Shift
                        Keyboard.KeyDown(Keys.LShiftKey);
                        Thread.Sleep(5);
                        Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), upperKey));
                        Thread.Sleep(5);
                        Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), upperKey));
                        Keyboard.KeyUp(Keys.LShiftKey);
                    }
                    else if (Char.IsLower(character) == true)
                    {

                        // Lowercase letters also go through an uppercase name, because the Keys
                        // letter members are the capital names (Keys.A) and Shift is not held, so
                        // the key types lowercase.
                        string lowerKey = ConvertKey.LowertoUpperCase(character.ToString());

                        Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), lowerKey));
                        Thread.Sleep(5);
                        Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), lowerKey));
                    }
                }
                else if (Char.IsDigit(character) == true)
                {

                    string digitKey = ConvertKey.Numbers(character.ToString());

                    Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), digitKey));
                    Thread.Sleep(5);
                    Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), digitKey));
                }

                else
                {

                    string symbol = character.ToString();

                    // Only the ten listed symbols are sent unshifted. Every other character that
                    // is not whitespace, a letter or a digit falls to the shifted branch below.
                    if (symbol == Strings.Punctuation1() || symbol == Strings.Punctuation2() ||
                        symbol == Strings.Punctuation3() || symbol == Strings.Punctuation4() ||
                        symbol == Strings.Punctuation5() || symbol == Strings.Punctuation6() ||
                        symbol == Strings.Punctuation7() || symbol == Strings.Punctuation8() ||
                        symbol == Strings.Punctuation9() || symbol == Strings.Punctuation10())
                    {

                        // Punction Keys
                        string punctuationKey = ConvertKey.PunctuationKeys(symbol);

                        Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), punctuationKey));
                        Thread.Sleep(5);
                        Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), punctuationKey));
                    }
                    else
                    {

                        // Shifted Punction Keys
                        string shiftedKey = ConvertKey.ShiftPunctuationKeys(symbol);

                        Keyboard.KeyDown(Keys.LShiftKey);
                        Thread.Sleep(5);
                        Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), shiftedKey));
                        Thread.Sleep(5);
                        Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), shiftedKey));
                        Keyboard.KeyUp(Keys.LShiftKey);
                    }
                }
            }
        }


        /// <summary>
        /// Runs the WMI query and stores the named property of each result in turn. With several
        /// results, the last one read is kept and returned.
        /// </summary>
        public static string GetHardwareId()
        {

            string query = Strings.HardwareQuery();

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);

            ManagementObjectCollection results = searcher.Get();

            foreach (ManagementObject result in results)
            {
                HardwareId = (string)result[Strings.HardwareProperty()];
            }


            return HardwareId;
        }


        /// <summary>
        /// Looks for the updater in the current working directory, not necessarily the executable's
        /// folder. Only UnauthorizedAccessException is reported, and shutdown is requested either
        /// way.
        /// </summary>
        public static void RunUpdater()
        {

            string currentFolder = Directory.GetCurrentDirectory();
            string updaterPath = Path.Combine(currentFolder, Strings.UpdaterExe());
            try
            {
                Process updater = new Process();
                updater.StartInfo.FileName = updaterPath;
                updater.StartInfo.ErrorDialog = true;
                updater.Start();
            }
            catch (UnauthorizedAccessException ex)
            {
                Errors.AccessError(ex.Message, updaterPath);
            }
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Saves LastUpdateCheck as true and SetDone as false before launching the checker, so the
        /// next run can see that a check was started. Unlike Restart, it does not release keys or
        /// set the exit state before shutting down.
        /// </summary>
        public static void CheckForUpdate()
        {

            IsRestarting = true;


            // LastUpdateCheck is set and saved before the checker starts and the app shuts down.
            // ExitDaltevia clears it again on a restarting exit.
            if (!Settings.LastUpdateCheck)
            {

                Settings.LastUpdateCheck = true;
                Settings.SetDone = false;
                Settings.SaveESettings();
                Extras.SaveExtraSettings();
            }


            string currentFolder = Directory.GetCurrentDirectory();

            string checkerPath = Path.Combine(currentFolder, Strings.UpdateCheckerExe());

            try
            {

                Process checker = new Process();

                checker.StartInfo.FileName = checkerPath;
                // Starting through the shell lets ErrorDialog show the system's dialog if the file
                // can't be started.
                checker.StartInfo.UseShellExecute = true;
                checker.StartInfo.ErrorDialog = true;

                checker.Start();
            }

            catch (UnauthorizedAccessException ex)
            {

                Errors.AccessError(ex.Message, checkerPath);
            }


            Application.Current.Shutdown();
        }

        /// <summary>
        /// Works like Restart, but also saves the foreground process's name into
        /// Settings.CurrentAppWindow. The next setup then restores that window when ODDActive is
        /// set. Settings can be saved twice here: once for LastUpdateCheck and once for the window
        /// name.
        /// </summary>
        public static void RestartKeepWindow()
        {

            IsRestarting = true;

            if (!Settings.LastUpdateCheck)
            {

                Settings.LastUpdateCheck = true;
                Settings.SaveESettings();
                Extras.SaveExtraSettings();
            }


            // Can be null when the window's process can't be opened, and then the saved window
            // name is left as it was.
            Process foregroundProcess = GetForegroundProcess();

            if (foregroundProcess != null)
            {

                Settings.CurrentAppWindow = foregroundProcess.ProcessName;
                Settings.SaveESettings();
                Extras.SaveExtraSettings();
            }


            string currentFolder = Directory.GetCurrentDirectory();
            string restartPath = Path.Combine(currentFolder, Strings.RestartExe());

            try
            {

                Process restarter = new Process();
                restarter.StartInfo.FileName = restartPath;
                restarter.StartInfo.ErrorDialog = true;
                restarter.Start();
            }
            catch (UnauthorizedAccessException ex)
            {

                Errors.AccessError(ex.Message, restartPath);
            }


            // Keys are released after the restarter is launched and before shutdown, so no key
            // this app pressed stays held down.
            ReleaseKeys();
            Application.Current.Shutdown();


        }


        /// <summary>
        /// Marks a restart, saves LastUpdateCheck if it is not already set, and launches the
        /// restart executable from the working directory. It then releases keys, sets the exit
        /// state and shuts down.
        /// </summary>
        public static void Restart()
        {

            IsRestarting = true;

            if (!Settings.LastUpdateCheck)
            {

                Settings.LastUpdateCheck = true;
                Settings.SaveESettings();
                Extras.SaveExtraSettings();
            }

            string currentFolder = Directory.GetCurrentDirectory();
            string restartPath = Path.Combine(currentFolder, Strings.RestartExe());

            try
            {

                Process restarter = new Process();
                restarter.StartInfo.FileName = restartPath;
                restarter.StartInfo.ErrorDialog = true;
                restarter.Start();
            }
            catch (UnauthorizedAccessException ex)
            {

                Errors.AccessError(ex.Message, restartPath);
            }


            ReleaseKeys();
            // SetExitState(true) is called here, as in ExitDaltevia and QuitNow. RestartKeepWindow
            // does not call it.
            WindowTools.SetExitState(true);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Same as Restart but launches the alternate restart executable, and it does not release
        /// keys before shutting down.
        /// </summary>
        public static void RestartAlternate()
        {

            IsRestarting = true;

            if (!Settings.LastUpdateCheck)
            {

                Settings.LastUpdateCheck = true;
                Settings.SaveESettings();
                Extras.SaveExtraSettings();
            }

            string currentFolder = Directory.GetCurrentDirectory();
            string restartPath = Path.Combine(currentFolder, Strings.RestartAltExe());

            try
            {

                Process restarter = new Process();
                restarter.StartInfo.FileName = restartPath;
                restarter.StartInfo.ErrorDialog = true;
                restarter.Start();
            }
            catch (UnauthorizedAccessException ex)
            {

                Errors.AccessError(ex.Message, restartPath);
            }

            WindowTools.SetExitState(true);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Sends a key up for six keys named in Strings. Enum.Parse throws if a name is not a Keys
        /// member, and no later key up is then sent.
        /// </summary>
        public static void ReleaseKeys()
        {

            Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), Strings.ReleaseKey1()));

            Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), Strings.ReleaseKey2()));

            Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), Strings.ReleaseKey3()));

            Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), Strings.ReleaseKey4()));

            Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), Strings.ReleaseKey5()));

            Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), Strings.ReleaseKey6()));
        }

        private static Process GetForegroundProcess()
        {
            IntPtr windowHandle = GetForegroundWindow();
            return GetProcessFromWindow(windowHandle);
        }


        /// <summary>
        /// Any failure, such as a process that has exited or is not reachable, returns null instead
        /// of throwing.
        /// </summary>
        private static Process GetProcessFromWindow(IntPtr windowHandle)
        {
            try
            {
                uint processId;
                GetWindowThreadProcessId(windowHandle, out processId);
                return Process.GetProcessById((int)processId);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A full exit: when restarting, it clears LastUpdateCheck and writes the exit marker into
        /// E9. It then empties the engine's stored keys, releases keys, stops the engine, forgets
        /// the saved window, saves both settings objects and shuts down.
        /// </summary>
        public static void ExitDaltevia()
        {

            if (IsRestarting == true)
            {

                Settings.LastUpdateCheck = false;
                Settings.E9 = Strings.ExitMarker();
            }


            // Engine must be set, so this method needs SetUpDaltevia to have run. LoadGamePlugin
            // calls it as well.
            Engine.StoredKeys.Clear();


            ReleaseKeys();

            StopEngine();


            // Clearing the saved window name means a normal exit does not bring that window back
            // on the next start. Only RestartKeepWindow keeps it.
            Settings.CurrentAppWindow = string.Empty;


            Settings.SaveESettings();
            Extras.SaveExtraSettings();
            WindowTools.SetExitState(true);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Exits without saving settings or stopping the engine. It only releases keys and marks
        /// the exit state.
        /// </summary>
        public static void QuitNow()
        {

            ReleaseKeys();

            WindowTools.SetExitState(true);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Opens a path from AppPaths with the default handler. Any exception is reported as a
        /// launch error rather than thrown. The other OpenDocument methods differ only in the path
        /// they open.
        /// </summary>
        public static void OpenDocumentA()
        {

            try
            {

                Process viewer = new Process();

                viewer.StartInfo.FileName = AppPaths.DocumentA();
                viewer.StartInfo.ErrorDialog = true;
                viewer.Start();
            }

            catch (Exception ex)
            {

                Errors.GeneralError(ex.Message, Strings.LaunchErrorSource());
            }
        }

        public static void OpenDocumentB()
        {

            try
            {

                Process viewer = new Process();

                viewer.StartInfo.FileName = AppPaths.DocumentB();
                viewer.StartInfo.ErrorDialog = true;
                viewer.Start();
            }

            catch (Exception ex)
            {

                Errors.GeneralError(ex.Message, Strings.LaunchErrorSource());
            }
        }

        public static void OpenDocumentC()
        {

            try
            {

                Process viewer = new Process();

                viewer.StartInfo.FileName = AppPaths.DocumentC();
                viewer.StartInfo.ErrorDialog = true;
                viewer.Start();
            }

            catch (Exception ex)
            {

                Errors.GeneralError(ex.Message, Strings.LaunchErrorSource());
            }
        }


        public static void OpenDocumentD()
        {

            try
            {

                Process viewer = new Process();

                viewer.StartInfo.FileName = AppPaths.DocumentD();
                viewer.StartInfo.ErrorDialog = true;
                viewer.Start();
            }

            catch (Exception ex)
            {

                Errors.GeneralError(ex.Message, Strings.LaunchErrorSource());
            }
        }

        public static void OpenDocumentE()
        {

            try
            {

                Process viewer = new Process();

                viewer.StartInfo.FileName = AppPaths.DocumentE();
                viewer.StartInfo.ErrorDialog = true;
                viewer.Start();
            }

            catch (Exception ex)
            {

                Errors.GeneralError(ex.Message, Strings.LaunchErrorSource());
            }
        }

        /// <summary>
        /// Lists every profile file under RootFolder and reads only those whose path contains one
        /// of the marker strings. After the first file read, a file is skipped when an already
        /// loaded file's path contains its grandparent folder.
        /// </summary>
        public static async Task LoadProfilesAsync()
        {

            // The delay yields, so the scan below runs as a continuation. SetUpDaltevia does not
            // await this task, so Profiles fills after setup returns.
            await Task.Delay(1);

            List<string> profileFiles = new List<string>(Directory.EnumerateFiles(RootFolder, Strings.ProfileSearchPattern(), SearchOption.AllDirectories));
            List<string> loadedFiles = new List<string>();

            foreach (string profileFile in profileFiles)
            {

                // A file whose path contains several markers is checked once per marker. Once the
                // file has been loaded, its own path contains its grandparent, so the later checks
                // skip it.
                string[] markers = new string[] { Strings.ProfileMarker1(), Strings.ProfileMarker2(), Strings.ProfileMarker3(), Strings.ProfileMarker4(), Strings.DefaultArg4() };

                foreach (string marker in markers)
                {

                    if (!profileFile.Contains(marker))
                    {
                        continue;
                    }

                    // The first matching file is always read. Later files are read only if no
                    // loaded file's path contains this file's grandparent folder.
                    if (loadedFiles.Count > 0)
                    {

                        // Example: for R\G\M\p.xml the grandparent is R\G. If any loaded path
                        // contains R\G, this file is not read.
                        string profileFolder = Path.GetDirectoryName(profileFile);
                        string parentFolder = Path.GetDirectoryName(profileFolder);
                        bool isNewProfile = true;

                        foreach (string loadedFile in loadedFiles)
                        {

                            if (loadedFile.Contains(parentFolder))
                            {
                                isNewProfile = false;
                            }
                        }

                        if (isNewProfile)
                        {
                            ReadProfileFile(profileFile, loadedFiles);
                        }
                    }
                    else
                    {
                        ReadProfileFile(profileFile, loadedFiles);
                    }
                }
            }
        }

        /// <summary>
        /// Reads each element that carries the id attribute into a GPDetail and adds it to Profiles
        /// only when its active attribute equals the active value. It records the file in
        /// loadedFiles once for each element added.
        /// </summary>
        private static void ReadProfileFile(string profileFile, List<string> loadedFiles)
        {

            try
            {

                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.IgnoreWhitespace = true;
                readerSettings.IgnoreComments = true;
                readerSettings.CloseInput = true;

                XmlReader reader = XmlReader.Create(profileFile, readerSettings);

                while (reader.Read())
                {

                    if (reader.IsStartElement())
                    {

                        if (reader.MoveToAttribute(Strings.IdAttribute()))
                        {

                            string profileId = reader.GetAttribute(Strings.IdAttribute());
                            // Path.Combine throws ArgumentNullException when the path attribute is
                            // missing. That is an ArgumentException, so the filter below catches
                            // it: the rest of that file is skipped, and records already added stay
                            // in Profiles.
                            string profilePath = Path.Combine(RootFolder, reader.GetAttribute(Strings.PathAttribute()));
                            string value3 = reader.GetAttribute(Strings.ProfileAttribute3());
                            string value4 = reader.GetAttribute(Strings.ProfileAttribute4());
                            string value5 = reader.GetAttribute(Strings.ProfileAttribute5());
                            string value7 = reader.GetAttribute(Strings.ProfileAttribute7());
                            string value8 = reader.GetAttribute(Strings.ProfileAttribute8());
                            string value9 = reader.GetAttribute(Strings.ProfileAttribute9());
                            string value10 = reader.GetAttribute(Strings.ProfileAttribute10());
                            string value11 = reader.GetAttribute(Strings.ProfileAttribute11());
                            string value12 = reader.GetAttribute(Strings.ProfileAttribute12());
                            string value13 = reader.GetAttribute(Strings.ProfileAttribute13());
                            string value14 = reader.GetAttribute(Strings.ProfileAttribute14());
                            string value15 = reader.GetAttribute(Strings.ProfileAttribute15());
                            string value16 = reader.GetAttribute(Strings.ProfileAttribute16());
                            string value17 = reader.GetAttribute(Strings.ProfileAttribute17());

                            ProfileActive = false;

                            // Inactive elements are read but not kept, and they do not mark the
                            // file as loaded, so a later file under the same folder can still be
                            // read.
                            if (string.Equals(reader.GetAttribute(Strings.ActiveAttribute()), Strings.ActiveValue()))
                            {

                                loadedFiles.Add(profileFile);
                                ProfileActive = true;
                                Profiles.Add(new GPDetail(profileId, profilePath, value3, value4, value5, ProfileActive, value7, value8,
                                    value9, value10, value11, value12, value13, value14, value15, value16, value17));
                            }
                        }
                    }
                }

                reader.Close();
                reader.Dispose();
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is ArgumentException)
            {

                Errors.IOError(ex.Message, profileFile);
            }
        }
    }
}
