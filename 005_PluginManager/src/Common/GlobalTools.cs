using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using PluginManager.ECORE;
using PluginManager.Helpers;
using PluginManager.Models;

namespace PluginManager
{
    /// <summary>
    /// What the screens share: the settings, the error helper and the plugins folder that
    /// Functions.Initialize made, the installed plugins, and the starts of the other programs.
    /// </summary>
    public static class GlobalTools
    {
        public const string ToggleBinaryZero = "0";

        public static string eInstalledPluginDirs => Functions.GamePath;
        public static ESettings eSettingsFile => Functions.Settings;
        public static ErrorHelper eErrorHandler => Functions.Errors;

        /// <summary>
        /// Every plugin whose mode XML under the plugins folder is marked as its first loaded mode,
        /// with the icon path made full.
        /// </summary>
        public static IEnumerable<GPDetail> GetInstalledPlugins()
        {
            var plugins = new List<GPDetail>();
            var settings = new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true, CloseInput = true };
            foreach (string xmlFile in Directory.EnumerateFiles(eInstalledPluginDirs, "*.xml", SearchOption.AllDirectories))
            {
                try
                {
                    using (XmlReader r = XmlReader.Create(xmlFile, settings))
                    {
                        while (r.Read())
                        {
                            if (r.IsStartElement() && r.GetAttribute(Strings.XMLAttributeName) != null
                                && r.GetAttribute(Strings.ePluginInstalled) == Strings.Stringtrue)
                            {
                                plugins.Add(new GPDetail(r.GetAttribute(Strings.XMLAttributeName),
                                    Path.Combine(eInstalledPluginDirs, r.GetAttribute(Strings.XMLAttributeIcon)),
                                    r.GetAttribute(Strings.XMLAttributeMode), r.GetAttribute(Strings.XMLAttributeModeType),
                                    r.GetAttribute(Strings.ePluginInstallData), true, r.GetAttribute(Strings.XMLAttributeVideo),
                                    r.GetAttribute(Strings.XMLAttributeDIP), r.GetAttribute(Strings.XMLAttributeAuthor),
                                    r.GetAttribute(Strings.XMLAttributeVersion), r.GetAttribute(Strings.XMLAttributeDescription),
                                    r.GetAttribute(Strings.XMLAttributeSetup), r.GetAttribute(Strings.XMLAttributeEp1),
                                    r.GetAttribute(Strings.XMLAttributeEp2), r.GetAttribute(Strings.XMLAttributeEp3),
                                    r.GetAttribute(Strings.XMLAttributeEp4), r.GetAttribute(Strings.XMLAttributeEp5)));
                            }
                        }
                    }
                }
                catch (Exception exception) when (exception is IOException || exception is XmlException || exception is ArgumentException)
                {
                    eErrorHandler.IOError(exception.Message, xmlFile);
                }
            }
            return plugins;
        }

        public static void DocsSite()
        {
            Process.Start(PathTools.DocsURL());
        }

        public static void NavigateToDesigner()
        {
            Process.Start(Path.Combine(Dot.Paths.CurrentDirectory(), "PluginDesigner.exe"));
        }

        public static void NavigateToDaltevia()
        {
            Process.Start(Path.Combine(Dot.Paths.CurrentDirectory(), "Daltevia Interface.exe"));
        }
    }

    /// <summary>
    /// Files and addresses the plugin manager reads and writes.
    /// </summary>
    public static class PathTools
    {
        /// <summary>Where the list of plugins in the plugin library is read from.</summary>
        public static string PluginListAddress = "http://localhost/Daltevia/PluginList.xml";

        public static string PluginDownloadURL() => PluginListAddress;
        public static string DocsURL() => "http://localhost/Daltevia/docs";
        public static string InstalledPluginsPath() => Functions.GamePath;
        /// <summary>The plugin that Daltevia and the designer load next.</summary>
        public static string ActiveModeXmlPath() => Path.Combine(ECORE.App.LocalAppPath, "ActiveMode.xml");
        /// <summary>The icon a new plugin gets until the user picks one.</summary>
        public static string StringPluginIconPath() => Path.Combine(Dot.Paths.CurrentDirectory(), "PluginIcon.png");
        /// <summary>The program's own temporary folder, made if missing. Ends with a separator: names are appended to it directly.</summary>
        public static string eTempDirectory() => Directory.CreateDirectory(Path.Combine(ECORE.App.LocalAppPath, "Temp")).FullName + Path.DirectorySeparatorChar;
        /// <summary>Where a plugin is zipped before it is submitted.</summary>
        public static string eDirDestination() => eTempDirectory();
    }

    public static class SettingsStore
    {
        // Another program that uses this part's sound engine hands in the settings it made.
        public static ESettings ESettings
        {
            get => Functions.Settings;
            set => Functions.Settings = value;
        }
        public static ExtraSettings ExtraSettings => Functions.ExtraSettingsData;
    }

    /// <summary>
    /// The names of the dialog buttons that ErrorHelper acts on.
    /// </summary>
    public static class DialogResultValues
    {
        public const string Button_1 = "OK";
        public const string Button_2 = "Contact";
        public const string Button_3 = "Yes";
    }

    /// <summary>
    /// Files of the built-in plugin and of the configuration.
    /// </summary>
    public static class FFC
    {
        /// <summary>The built-in plugin's record, in its own plugin folder, which is made if missing.</summary>
        public static string CoreXmlPath()
        {
            string folder = Path.Combine(Functions.GamePath, Strings.CoreId(), Strings.CoreTag());
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Strings.CoreName() + ".xml");
        }

        /// <summary>The settings file, opened with the program Windows associates with it.</summary>
        public static string ConfigPath() => ECORE.App.ESettingsFilePath;
    }

    public static class AdminHelper
    {
        /// <summary>Whether the program runs with administrator rights; if not and elevate is set, starts it again elevated.</summary>
        public static bool IsRunningAsAdmin(bool elevate)
        {
            bool isAdmin = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent())
                .IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            if (!isAdmin && elevate)
            {
                Process.Start(new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName) { UseShellExecute = true, Verb = "runas" });
            }
            return isAdmin;
        }
    }
}
