/*
 * Holds the updater's process-wide state in static fields and runs its startup. StartApp resets
 * the flags, fixes the folder paths under C:\ProgramData, creates the settings and error-dialog
 * objects, sets a speech-recognition registry value for the current user, and then lets Squirrel
 * handle its install, update, uninstall and first-run events. CreateDefaultFolders later copies
 * the bundled CoreFiles tree into those folders. LoadDaltevia starts the interface executable and
 * ends the WPF application. The fields are static and shared, so StartApp has to run before
 * anything that reads them.
 */
namespace DalteviaUpdater.ECORE
{
    using DalteviaUpdater.Helpers;
    using Squirrel;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using DalteviaUpdater.Properties;
    using Microsoft.Win32;
    using PluginManager.ECORE;

    static class DasCore
    {
        /// <summary>
        /// Assigned in StartApp and also published to PluginManager.SettingsStore.ESettings;
        /// InstallApp sets its Installed flag and saves it.
        /// </summary>
        public static ESettings ESet;
        public static ExtraSettings LSet;
        /// <summary>
        /// Shared error-dialog helper. CreateDefaultFolders and LoadDaltevia report through it, so
        /// it must exist before either of them runs.
        /// </summary>
        public static ErrorHelper SetError;
        /// <summary>
        /// In this class only InstallApp sets it to true, when Squirrel reports the first run;
        /// StartApp resets it to false beforehand.
        /// </summary>
        public static bool IsInstallMode;
        public static string daGamePluginFolderDir;
        public static string daDalteviaMp3Dir;
        public static string daLauncherIconPath;
        public static bool ClosingFromRedX;
        public static bool IsDalteviaViewLoaded;
        public static string daNORVERENFolder;

        public static void StartApp()
        {
            IsInstallMode = false;
            ClosingFromRedX = false;
            IsDalteviaViewLoaded = false;
            // The paths are filled in before any settings object is built, so they are ready for
            // every later step.
            GetdaGPDirectory();
            ESet = new ESettings();
            // ESettings must exist before FirstSquirrelRun, because the first-run callback
            // InstallApp writes to it.
            PluginManager.SettingsStore.ESettings = ESet;
            LSet = new ExtraSettings();
            SetError = new ErrorHelper();
            SetRegFoAccent();
            FirstSquirrelRun();
        }

        private static void GetdaGPDirectory()
        {
            // Fixed absolute locations, each ending in a backslash so that further names can be
            // appended by plain concatenation, as daDalteviaMp3Dir does with the voice-pack
            // folder.
            daGamePluginFolderDir = @"C:\ProgramData" + @"\ETUVA\Plugins" + @"\";
            daNORVERENFolder = @"C:\ProgramData" + @"\ETUVA" + @"\";
            daDalteviaMp3Dir = daNORVERENFolder + @"Daltevia Voice Pack" + @"\";
            // Path.Combine joins the parts, giving
            // C:\ProgramData\ETUVA\Plugins\Launcher\Launcher-Icon.png.
            daLauncherIconPath = Path.Combine(daGamePluginFolderDir, "Launcher", "Launcher-Icon.png");
        }

        private static void FirstSquirrelRun()
        {
            // The manager built from Resources.UpdateURL is used only by the shortcut callbacks
            // and is disposed when this block ends.
            using (var daVM = new UpdateManager(Resources.UpdateURL, null, null, null))
            {
                // Squirrel's callbacks, in order: initial install and update both create the
                // shortcut for this executable, obsoleted has no handler, uninstall removes the
                // shortcut, and first run calls InstallApp.
                SquirrelAwareApp.HandleEvents((v) => daVM.CreateShortcutForThisExe(),
                                             (v) => daVM.CreateShortcutForThisExe(),
                                             null,
                                             (v) => daVM.RemoveShortcutForThisExe(),
                                             () => InstallApp());
            }
        }

        /// <summary>
        /// Marks this process as the install run and stores Installed = true in ESettings through
        /// SaveESettings.
        /// </summary>
        private static void InstallApp()
        {
            IsInstallMode = true;
            ESet.Installed = true;
            ESet.SaveESettings();
        }

        /// <summary>
        /// Mirrors the CoreFiles directory under the current working directory into
        /// daNORVERENFolder. Directories are created first so the file copies have somewhere to go.
        /// Existing files are overwritten. Only IOException is caught, so other exceptions leave
        /// the method.
        /// </summary>
        public static void CreateDefaultFolders()
        {
            // The source is CoreFiles under the current working directory. If that folder is
            // missing, GetDirectories throws outside any try block.
            string currentPath = Directory.GetCurrentDirectory();
            string daCorePath = Path.Combine(currentPath, "CoreFiles");
            string daFolderPath = daNORVERENFolder;
            
              // Every subdirectory at any depth is recreated before the files are copied. Each
              // target path is the source path with the CoreFiles path replaced by
              // daNORVERENFolder.
              foreach (string dirPath in Directory.GetDirectories(daCorePath, "*", SearchOption.AllDirectories))
              {
                 try
                 {
                     Directory.CreateDirectory(dirPath.Replace(daCorePath, daFolderPath));
                 }
                 catch (IOException Ex)
                 {
                     // A failure shows a dialog that names the ETUVA root rather than the exact
                     // directory, and the loop then goes on with the next entry.
                     SetError.IOError(Ex.Message, daFolderPath);
                 }
              }
              foreach (string newPath in Directory.GetFiles(daCorePath, "*.*", SearchOption.AllDirectories))
              {
                  try
                  {
                     // The true argument overwrites any existing copy, so running this again
                     // refreshes the files.
                     File.Copy(newPath, newPath.Replace(daCorePath, daFolderPath), true);
                  }
                  catch (IOException Ex)
                  {
                    SetError.IOError(Ex.Message, daFolderPath);
                  }
              }

              // Created even when CoreFiles has no matching subfolder; the Exists check only skips
              // a call that is not needed.
              if (!Directory.Exists(daGamePluginFolderDir))
              {
                  try
                  {
                      Directory.CreateDirectory(daGamePluginFolderDir);
                  }
                  catch (IOException Ex)
                  {
                      SetError.IOError(Ex.Message, daFolderPath);
                  }  
              }

              if (!Directory.Exists(daDalteviaMp3Dir))
              {
                  try
                  {
                      Directory.CreateDirectory(daDalteviaMp3Dir);
                  }
                  catch (IOException Ex)
                  {
                      SetError.IOError(Ex.Message, daFolderPath);
                  }
              }
            
            // This folder comes from Resources instead of the ETUVA root, and its error dialog
            // names that path.
            if (!Directory.Exists(Resources.DalteviaTempFolder))
              {
                  try
                  {
                      Directory.CreateDirectory(Resources.DalteviaTempFolder);
                  }
                  catch (IOException Ex)
                  {
                      SetError.IOError(Ex.Message, Resources.DalteviaTempFolder);
                  }
              }
        }
        
        public static void ShutdownApp()
        {
            Application.Current.Shutdown();
        }

        public static void LoadDaltevia()
        {
            string daAdvCurrentPath = Directory.GetCurrentDirectory();
            // The interface executable is expected in the current working directory.
            string daStandardDalteviaPath = Path.Combine(daAdvCurrentPath, "Daltevia Interface.exe");

            try
            {
                var daDaDalteviaStandard = new Process();

                daDaDalteviaStandard.StartInfo.FileName = daStandardDalteviaPath;
                // UseShellExecute lets Windows launch the file, and ErrorDialog asks Windows to
                // show its own message if the launch fails.
                daDaDalteviaStandard.StartInfo.UseShellExecute = true;
                daDaDalteviaStandard.StartInfo.ErrorDialog = true;
                daDaDalteviaStandard.Start();
            }
            catch (Exception Ex)
            {
                SetError.GeneralError(Ex.Message, "Issue Loading Daltevia.  Contact Support.");
            }

            // Runs whether or not the start succeeded, so the updater still closes after an error
            // dialog.
            Application.Current.Shutdown();
        }

        private static void SetRegFoAccent()
        {
            // CreateSubKey opens the key under HKEY_CURRENT_USER with write access and creates it
            // if it is absent.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Speech_OneCore\\Settings\\SpeechRecognizer");
            Microsoft.Win32.RegistryKey key2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Speech_OneCore\\Settings\\SpeechRecognizer", true);
            if (key != null)
            {
                key.SetValue("UseRelaxedRecognition", 1, RegistryValueKind.DWord);
                key.Close();
            }
        }

       
    }
}
