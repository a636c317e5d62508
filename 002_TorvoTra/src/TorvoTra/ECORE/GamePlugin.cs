using Derp;
using TorvoTra.ECORE;
using TorvoTra.Models;
using Globals;
using SimpleWPF.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;

namespace TorvoTra.ECORE
{
    /// <summary>
    /// Holds one loaded game plugin's command lists and its active mode. The static Current*
    /// properties are shared by every instance and raise static events with a null sender.
    /// </summary>
    public class GamePlugin : ObservableObject
    {
        /// <summary>
        /// Receives every command that is not a sim command, in file order.
        /// </summary>
        public List<ECmdLoader> commandList;
        public List<ECmdLoader> simCmdList;
        /// <summary>
        /// Receives only the commands bound to a controller button, as separate ECmdLoader
        /// objects from the ones in commandList.
        /// </summary>
        public List<ECmdLoader> CBBCmdList;
        GPDetail _LoadedPlugin;
        string _LoadedExecutionXMLPath;
        string _FirstLoadedXML;
        bool _ActiveFirstLoaded;
        string _ActiveModeType;
        string _ActiveModeName;
        string _ActivePluginIcon;
        string _ActivePluginName;
        string _LastActiveMode;
        public GPDetail LoadedPlugin { get { return _LoadedPlugin; } set { this.OnPropertyChanged(ref _LoadedPlugin, value); } }
        public string LoadedExecutionXMLPath { get { return _LoadedExecutionXMLPath; } set { this.OnPropertyChanged(ref _LoadedExecutionXMLPath, value); } }
        public string FirstLoadedXML { get { return _FirstLoadedXML; } set { this.OnPropertyChanged(ref _FirstLoadedXML, value); } }
        public bool ActiveFirstLoaded { get { return _ActiveFirstLoaded; } set { this.OnPropertyChanged(ref _ActiveFirstLoaded, value); } }
        public string ActiveModeType { get { return _ActiveModeType; } set { this.OnPropertyChanged(ref _ActiveModeType, value); } }
        public string ActiveModeName { get { return _ActiveModeName; } set { this.OnPropertyChanged(ref _ActiveModeName, value); } }
        public string ActivePluginIcon { get { return _ActivePluginIcon; } set { this.OnPropertyChanged(ref _ActivePluginIcon, value); } }
        public string ActivePluginName { get { return _ActivePluginName; } set { this.OnPropertyChanged(ref _ActivePluginName, value); } }
        public string LastActiveMode { get { return _LastActiveMode; } set { this.OnPropertyChanged(ref _LastActiveMode, value); } }
        public static event EventHandler CurrentActivePluginChanged;
        private static string _currentActivePlugin;
        /// <summary>
        /// The setter raises CurrentActivePluginChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public static string CurrentActivePlugin
        {
            get { return _currentActivePlugin; }
            set
            {
                _currentActivePlugin = value;
                EventHandler handler = CurrentActivePluginChanged;
                if (handler != null)
                {
                    handler(null, EventArgs.Empty);
                }
            }
        }
        public static event EventHandler CurrentActivePluginIconChanged;
        private static string _currentActivePluginIcon;
        public static string CurrentActivePluginIcon
        {
            get { return _currentActivePluginIcon; }
            set
            {
                _currentActivePluginIcon = value;
                EventHandler handler = CurrentActivePluginIconChanged;
                if (handler != null)
                {
                    handler(null, EventArgs.Empty);
                }
            }
        }
        public static event EventHandler CurrentActiveModeChanged;
        private static string _currentActiveMode;
        public static string CurrentActiveMode
        {
            get { return _currentActiveMode; }
            set
            {
                _currentActiveMode = value;
                EventHandler handler = CurrentActiveModeChanged;
                if (handler != null)
                {
                    handler(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The lists stay null here, so LoadGamePlugin or ClearPluginData must run before they are
        /// read.
        /// </summary>
        public GamePlugin()
        {
        }
        /// <summary>
        /// The lists are created before loading so LoadGamePlugin can add to them. A null name
        /// leaves them empty.
        /// </summary>
        public GamePlugin(string daGPName)
        {
            commandList = new List<ECmdLoader>();
            simCmdList = new List<ECmdLoader>();
            CBBCmdList = new List<ECmdLoader>();

            if (daGPName != null)
            {
                LoadGamePlugin(daGPName);
            }
        }
        /// <summary>
        /// Assigns new lists instead of clearing the old ones, so any caller still holding an old
        /// list keeps its contents. Always returns true.
        /// </summary>
        public bool ClearPluginData()
        {
            commandList = new List<ECmdLoader>();
            simCmdList = new List<ECmdLoader>();
            CBBCmdList = new List<ECmdLoader>();
            return true;
        }
        /// <summary>
        /// Returns false for an empty path or a file that cannot be loaded as XML. Otherwise it
        /// returns true, even if single commands failed.
        /// </summary>
        public bool LoadGamePlugin(string daWholeGPPath)
        {
            if (daWholeGPPath == string. Empty)
                return false;

            // Runs before the file is parsed, so a failed load still leaves all three lists empty.
            ClearPluginData();

            XmlDocument docu = new XmlDocument();
            try
            {
                docu.Load(daWholeGPPath);
                // LastActiveMode gets the path only after the parse succeeds.
                LastActiveMode = daWholeGPPath;
            }
            catch (Exception)
            {
                return false;
            }

            XmlNodeList gamePluginList = docu.DocumentElement.ChildNodes;
            foreach (XmlNode node in gamePluginList)
            {
                // Uses Contains, so any element whose name includes "ECommand" is treated as a
                // command: the commands of the mode file that the plugin designer writes.
                if (node.Name.Contains("ECommand"))
                {
                    // A sim command (SimCmd "True", as the designer writes a bool) runs beside the
                    // command it is part of.
                    if (node.Attributes.GetNamedItem("SimCmd").Value.Equals(bool.TrueString))
                    {
                        try
                        {
                            ECmdLoader simcommand = new ECmdLoader(node);
                            simCmdList.Add(simcommand);
                        }
                        catch
                        {
                            PluginListView.error.AlertError(StaticStringsClass.LoadCFGBaseActionErrorTitle, StaticStringsClass.LoadCFGBaseSIMActionErrorMsg);
                        }
                    }
                    else
                    {
                        // A command bound to a controller button also goes to the controller list.
                        // Older mode files have no HasCBB, as the designer reads them.
                        if (node.Attributes.GetNamedItem("HasCBB") != null
                            && node.Attributes.GetNamedItem("HasCBB").Value.Equals(bool.TrueString))
                        {
                            // Set before the loader runs, so it stays true even if construction
                            // throws.
                            PluginListView.IsConfigured = true;
                            try
                            {
                                // Two loaders are built from the same node, so the two lists never
                                // share an instance.
                                ECmdLoader basecommand = new ECmdLoader(node);
                                CBBCmdList.Add(basecommand);
                            }
                            catch
                            {
                                // A node that fails is reported, and the loop goes on with the
                                // next node.
                                PluginListView.error.AlertError(StaticStringsClass.LoadCFGBaseActionErrorTitle, StaticStringsClass.LoadCFGBaseActionErrorMsg);
                            }
                        }
                        try
                        {
                            ECmdLoader newbasecommand = new ECmdLoader(node);
                            commandList.Add(newbasecommand);
                        }
                        catch
                        {
                            PluginListView.error.AlertError(StaticStringsClass.LoadCFGBaseActionErrorTitle, StaticStringsClass.LoadCFGBaseActionErrorMsg);
                        }
                    }

                }
                // Checked separately from ECommand. Each GPDetails node overwrites the
                // previous values, so the last one in the file wins.
                if (node.Name.Contains("GPDetails"))
                {
                    GamePlugin.CurrentActivePlugin = node.Attributes["GPName"].Value;
                    ActivePluginName = node.Attributes["GPName"].Value;
                    // GPIcon is taken relative to the plugins folder. For example, "Race\Race.png"
                    // becomes <data folder>\Daltevia_Plugin\Race\Race.png.
                    GamePlugin.CurrentActivePluginIcon = Path.Combine(Strings.RootFolder(), node.Attributes["GPIcon"].Value);
                    ActivePluginIcon = Path.Combine(Strings.RootFolder(), node.Attributes["GPIcon"].Value);
                    GamePlugin.CurrentActiveMode = node.Attributes["ModeName"].Value;
                    ActiveModeName = node.Attributes["ModeName"].Value;
                    ActiveModeType = node.Attributes["ModeType"].Value;
                    // Only recorded when a GPDetails node exists. A file without one leaves the
                    // earlier path in place.
                    LoadedExecutionXMLPath = daWholeGPPath;
                    // Only "True", as the designer writes a bool, sets the flag. Any other value
                    // clears it.
                    if (node.Attributes["FirstLoaded"].Value.Equals(bool.TrueString))
                    {
                        ActiveFirstLoaded = true;
                    }
                    else
                    {
                        ActiveFirstLoaded = false;
                    }

                    // Only name, icon, mode name, mode type and the first-loaded flag are filled.
                    // Every other field is an empty string.
                    LoadedPlugin = new GPDetail(ActivePluginName, ActivePluginIcon, ActiveModeName, ActiveModeType, string.Empty, ActiveFirstLoaded,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }

            return true;
        }
        /// <summary>
        /// Loads every XML under the plugin folder, including subfolders, whose GPDetails is
        /// marked FirstLoaded; a file with no GPDetails is passed over. Each load replaces the
        /// last one, so the last file enumerated wins.
        /// </summary>
        public void ReadAllXMLandGetFirstLoaded(string daFolderName)
        {
            string CommandPath = StaticFilePath.PluginDirectory;

            // Resolves to PluginDirectory\Daltevia_Plugin\daFolderName.
            string FolderPath = Path.Combine(CommandPath, "Daltevia_Plugin", daFolderName);
            foreach (string file in Directory.EnumerateFiles(FolderPath, "*.XML", SearchOption.AllDirectories))
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(file);
                    // Reads the first GPDetails anywhere in the document, while LoadGamePlugin
                    // reads only direct children of the root.
                    XmlNode details = xmlDoc.SelectSingleNode("//GPDetails");
                    if (details != null && details.Attributes.GetNamedItem("FirstLoaded").Value.Equals(bool.TrueString))
                    {
                        FirstLoadedXML = details.Attributes.GetNamedItem("GPName").Value;
                        LoadGamePlugin(file);
                    }
                    else
                    {
                        continue;
                    }

                }
                catch (IOException ex)
                {
                    PluginListView.error.IOError(ex.Message, file);
                }
                catch (UnauthorizedAccessException ex)
                {
                    PluginListView.error.AccessError(ex.Message, file);
                }
            }
        }
    }
}
