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
        /// Receives both "true" and "INSERT" commands, in file order.
        /// </summary>
        public List<ECmdLoader> commandList;
        public List<ECmdLoader> simCmdList;
        /// <summary>
        /// Receives only "true" commands, as separate ECmdLoader objects from the ones in
        /// commandList.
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
                // Uses Contains, so any element whose name includes "BaseCommand" is treated as a
                // command.
                if (node.Name.Contains("BaseCommand"))
                {
                    // All five attributes must be present for this branch. Otherwise only
                    // commandType is checked below.
                    if (
                        node.Attributes.GetNamedItem("commandType") != null
                        && node.Attributes.GetNamedItem("execute_timer") != null
                        && node.Attributes.GetNamedItem("Name") != null
                        && node.Attributes.GetNamedItem("Header") != null
                        && node.Attributes.GetNamedItem("SubHeader") != null
                    )
                    {
                        // The match is exact and case-sensitive. "True" or "TRUE" do not take this
                        // path.
                        if (node.Attributes.GetNamedItem("commandType").Value.Equals("true"))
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
                                ECmdLoader newbasecommand = new ECmdLoader(node);
                                commandList.Add(newbasecommand);
                            }
                            catch
                            {
                                // A node that fails is reported, and the loop goes on with the
                                // next node.
                                PluginListView.error.AlertError(StaticStringsClass.LoadCFGBaseActionErrorTitle, StaticStringsClass.LoadCFGBaseActionErrorMsg);
                            }
                        }
                        //for seting new insert type
                        else if (node.Attributes.GetNamedItem("commandType").Value.Equals("INSERT"))
                        {
                            try
                            {
                                ECmdLoader insertcommand = new ECmdLoader(node);
                                commandList.Add(insertcommand);
                            }
                            catch
                            {
                                PluginListView.error.AlertError(StaticStringsClass.LoadCFGBaseActionErrorTitle, StaticStringsClass.LoadCFGBaseActionErrorMsg);
                            }
                        }
                        //for seting simulation CBBs
                        else if (node.Attributes.GetNamedItem("commandType").Value.Equals("false"))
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
                    }
                    else
                    {
                        //for seting new insert type
                        if (node.Attributes.GetNamedItem("commandType").Value.Equals("INSERT"))
                        {
                                try
                                {
                                    ECmdLoader insertcommand = new ECmdLoader(node);
                                    commandList.Add(insertcommand);
                                }
                                catch
                                {
                                    PluginListView.error.AlertError(StaticStringsClass.LoadCFGBaseActionErrorTitle, StaticStringsClass.LoadCFGBaseActionErrorMsg);
                                }
                        }
                        //for seting simulation CBBs
                        else if (node.Attributes.GetNamedItem("commandType").Value.Equals("true"))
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
                    }

                }
                // Checked separately from BaseCommand. Each ActiveMode node overwrites the
                // previous values, so the last one in the file wins.
                if (node.Name.Contains("ActiveMode"))
                {
                    GamePlugin.CurrentActivePlugin = node.Attributes["Game_Name"].Value;
                    ActivePluginName = node.Attributes["Game_Name"].Value;
                    // Game_icon is taken relative to PluginListView.StartPathFolder. For example,
                    // "icons/a.png" becomes StartPathFolder\icons\a.png.
                    GamePlugin.CurrentActivePluginIcon = Path.Combine(PluginListView.StartPathFolder, node.Attributes["Game_icon"].Value);
                    ActivePluginIcon = Path.Combine(PluginListView.StartPathFolder, node.Attributes["Game_icon"].Value);
                    GamePlugin.CurrentActiveMode = node.Attributes["Execute_mode_name"].Value;
                    ActiveModeName = node.Attributes["Execute_mode_name"].Value;
                    ActiveModeType = node.Attributes["execute_type"].Value;
                    // Only recorded when an ActiveMode node exists. A file without one leaves the
                    // earlier path in place.
                    LoadedExecutionXMLPath = daWholeGPPath;
                    // Only the exact string "true" sets the flag. Any other value clears it.
                    if (node.Attributes["First_Loaded"].Value.Equals("true"))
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
        /// Loads every XML under the plugin folder, including subfolders, whose ActiveMode is
        /// marked First_Loaded. Each load replaces the last one, so the last file enumerated wins.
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
                    // Reads the first ActiveMode anywhere in the document, while LoadGamePlugin
                    // reads only direct children of the root.
                    if (xmlDoc.SelectSingleNode("//ActiveMode").Attributes.GetNamedItem("First_Loaded").Value.Equals("true"))
                    {
                        FirstLoadedXML = xmlDoc.SelectSingleNode("//ActiveMode").Attributes.GetNamedItem("Game_Name").Value;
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
