using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using PluginDesigner.Models;
using SimpleWPF.ViewModels;

namespace PluginDesigner.ViewModels
{
    // Kept out of the build (see PluginDesigner.csproj): tasks written for a launcher and for other
    // programs (XPadder, QuadExe, key entry, backups, cloning), and second versions of tasks the
    // commands reach under other names. Nothing in the designer calls them, and the classes they
    // use are not in this product.
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        private async Task LoadPluginDesignerTask()
        {
            HelpContent = Strings.LoadingPluginDesignerStr();
            ShowNotesView = true;
            ShowErrorMessage = false;

            /*Do not load if an Xpadder ICP/IGP Designer was open*/
            if (ICPIGPAlreadyActive())
                return;
            else
            {
                /*Check/Set Theme*/
                ThemeController.SetTheme();

                /*Check valid Installation*/
                if (DataWriter.IsValidInstallation())
                {
                    if (DataWriter.IsModesAvailable())
                    {
                        if (data.IsLauncherXPadApril2021())
                        {
                            /*Clear down any Categories Images from Program Directory*/
                            EmptyDirectory(Strings.CMD_DIRECTORY_LOCATION);

                            /*Run below on a background thread*/
                            await Task.Run(() => QuadExeControls.InitialiseQuadExe());

                            SoundPlayer.PlayVambientSound("WELDETRO.wav");

                            /*Load the Categories on a background task*/
                            await Task.Run(() => LoadCats(GetCategoryList()));

                            DirectInputListener.StartDirectXListener(XPADDER_HANDLE);

                            /*LOAD PLUGIN DATA*/
                            ModeBeingEdited = ESelectedModeTypeBtn.Modes.ElementAt(0);
                            // The mode file path is built as launcher folder, GP name, mode type,
                            // mode name, plus the launcher extension.
                            string filePath = Path.Combine(
                                Globals.PluginsDirectory,
                                ModeBeingEdited.GPName,
                                ESelectedModeTypeBtn.ModeType,
                                ModeBeingEdited.ModeName
                                );
                            filePath += Strings.LAUNCHER_FILETYPE();
                            string fileName = ModeBeingEdited.ModeName + Strings.LAUNCHER_FILETYPE();
                            try
                            {
                                data.LoadDaXML(filePath);

                                /*Load Plugin Installs*/
                                LoadInstalledPlugins();

                                /*Gets user defined commands from loaded xml file*/
                                LoadCmds(data.GetECommands());

                                /*Get the Plugin details from loaded xml file*/
                                LoadGPDetails(data.GetGPDetails());

                                /*Load the Categories*/
                                CatView = new CollectionViewSource { Source = ECategories }.View;
                                OnPropertyChanged(nameof(CatView));

                                /*Get selected Mode of GP*/
                                GetModes(ModeBeingEdited.GPName);

                                /*Populates the Plugin Command Screen when new Mode is selected*/
                                LoadCmds(data.GetECommands());

                                /*Populates Installed Plugins view*/
                                LoadInstalledPlugins();

                                /*Displays/stores the Category Images of SPKN shown*/
                                List<int> categoryNoForCmds = new List<int>();
                                // One entry per command, duplicates included. A category used by
                                // three commands appears three times.
                                foreach (var item in ECommands)
                                    categoryNoForCmds.Add(item.CatNum);
                                // Each call receives its own copy of the category numbers, so one
                                // loader cannot change the list the other sees.
                                LoadCatExeImages(categoryNoForCmds.ToList<int>());
                                LoadCatXPadImages(categoryNoForCmds.ToList<int>());

                                HelpContent = Strings.PluginDesignerHelpLoadedStr();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(Strings.OutdatedPluginStr() + Environment.NewLine + Strings.ContactSupportStr(), Strings.PluginDesignerStr());
                                KeyXEntry.KeyXEntrySourceObject = Strings.PluginDesignerStr();
                                App.Current.MainWindow.DataContext = new ViewModels.KeyXEntryViewModel(KeyXEntry.KeyXEntryView(Strings.BrokenFileInfo(fileName)));
                            }
                        }
                        else
                        {
                            MessageBox.Show(Strings.OutdatedPluginStr() + Environment.NewLine + Strings.ContactSupportStr(), Strings.PluginDesignerStr());
                            KeyXEntry.KeyXEntrySourceObject = Strings.PluginDesignerStr();
                            App.Current.MainWindow.DataContext = new ViewModels.KeyXEntryViewModel(KeyXEntry.KeyXEntryView(Strings.MissingSpknsInd()));
                        }
                    }
                    else
                    {
                        /*Display Mode Options with Main GP only*/
                        ModeBeingEdited = CreateDefaultModeXml();
                        // With no modes yet, the default mode is the first loaded one.
                        IsFirstLoadedSelected = true;

                        /*Clear down any Categories Images from Program Directory*/
                        try
                        {
                            string path = Strings.CMD_DIRECTORY_LOCATION;
                            if (Directory.Exists(path))
                            {
                                EmptyDirectory(path);
                                // Directory.Delete here is non-recursive, so EmptyDirectory must
                                // run first or the delete raises IOException.
                                Directory.Delete(path);
                            }
                        }
                        catch (IOException ex)
                        {
                            Globals.Errors.IOError(ex.Message, Strings.CMD_DIRECTORY_LOCATION);
                        }

                        SoundPlayer.PlayVambientSound("WELDETRO.wav");

                        /*Run below on a background thread*/
                        await Task.Run(() => QuadExeControls.InitialiseQuadExe());

                        /*Load the Categories on a background task*/
                        await Task.Run(() => LoadCats(GetCategoryList()));

                        DirectInputListener.StartDirectXListener(XPADDER_HANDLE);
                        CatView = new CollectionViewSource { Source = ECategories }.View;
                        OnPropertyChanged(nameof(CatView));

                        CheckFirstLoaded();
                        if (data.CheckIsPluginChanged())
                            data.UpdatePluginChangedStatus();
                        LoadCmds(data.GetECommands());
                        LoadInstalledPlugins();

                        // MoveCurrentToFirst is skipped on an empty list, where there is nothing
                        // to select.
                        if (ECommands.Count != 0)
                        {
                            CmdView.MoveCurrentToFirst();
                            ResetFilterCheckboxes();
                        }

                        List<int> categoryNoForCmds = new List<int>();
                        foreach (var item in ECommands)
                            categoryNoForCmds.Add(item.CatNum);
                        LoadCatExeImages(categoryNoForCmds);
                        LoadCatXPadImages(categoryNoForCmds.ToList<int>());

                        HelpContent = Strings.PluginDesignerHelpDefLoadedStr();
                    }

                    ShowNewActionHeader = true;
                    ShowEditActionHeader = false;
                    RemoveBtnActionsHeaders.OnExecute(null);
                    TitleText = Strings.PluginDesignerWelcomeTitle();
                }
                else
                {
                    MessageBox.Show(Strings.WelroZoPluginStr + Environment.NewLine + Strings.PluginDesignerStr() + Environment.NewLine + Strings.ContactSupportStr(), Strings.InvalidWELDETRO4XPadderInstallStr());
                    // On an invalid installation the designer ends its own process immediately
                    // after the message, so nothing after this point runs.
                    Process.GetCurrentProcess().Kill();
                }
            }
        }

        private async Task ScreenRestoreViewTask()
        {
            FileWriter fW = new FileWriter();
            if (ECommands.Count == 0)
                XPadControls.SendMissingCmdSuccessMsg();
            else
            {
                string fileName = Path.GetFileName(data.GetDaXMLFileName());
                string makeCopy = Path.Combine(WELDETROPluginFilePath, fileName);
                string[] allfiles = Directory.GetFiles(InstalledMode1BindsPath1);
                if (File.Exists(makeCopy))
                {
                    // The reference size comes from the copy of the currently loaded mode held in
                    // the plugin folder. Without that copy nothing is restored and an error is
                    // shown instead.
                    long copyFileSize = fW.GetFileSize(makeCopy);
                    foreach (string file in allfiles)
                    {
                        long checkedFileSize = fW.GetFileSize(file);
                        // Backups are matched to installed files by byte size alone. Every
                        // installed file whose size equals the copy's size is restored from it, so
                        // several files can be overwritten in one run.
                        if (checkedFileSize == copyFileSize)
                        {
                            ShowNotesView = true;
                            EditModeActive = true;
                            AddModeActive = false;

                            IsUnlocked = false;
                            ShowBackupsView = false;
                            data.RestoreXPadLauncherXmlCopy(makeCopy, file);
                            XPadControls.RestoreBackupSuccessMsg(fileName);
                        }
                    }
                }
                else
                {
                    ErrorMessage = Strings.ScreenRestoreNoFilesFound();
                    ShowErrorMessage = true;
                }
            }
        }

        private void SaveMode()
        {
            if (AddModeActive)
            {
                /*Remove the GP's detail nodes from all XML files in the Installation folder*/
                IEnumerable<string> filesToDelete = Directory.EnumerateFiles(Globals.PluginsDirectory, Strings.XmlFileExt(), SearchOption.AllDirectories);
                foreach (string file in filesToDelete)
                {
                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(file);
                        string xNode = Strings.GPDetailPluginList();
                        string xNodeTwo = Strings.GPDetail();
                        string xPath = string.Format(xNode + ModeBeingEdited.GPName + xNodeTwo);
                        XmlNodeList matchingNodes = xmlDoc.SelectNodes(xPath);
                        // Same reverse walk as in the delete path: removing from the end keeps the
                        // remaining indices valid while nodes are detached.
                        for (int i = matchingNodes.Count - 1; i >= 0; i--)
                        {
                            matchingNodes[i].ParentNode.RemoveChild(matchingNodes[i]);
                        }
                        xmlDoc.Save(file);
                        xmlDoc = null;
                    }
                    catch (IOException ex)
                    {
                        Globals.Errors.IOError(ex.Message, file);
                    }
                }

                ShowCmdSetOptionBtn = true;
                ShowCmdSetOpts = false;
                data.SetETransfertoLauncher();

                string settingsFilePath = Path.Combine(Globals.PluginsDirectory, Strings.LAUNCHER_SETTING_FILE(), Strings.XML_TYPES_FOLDER(), Strings.XML_SETTINGS());
                string installLocation = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName);

                DeleteGP(installLocation);

                ShowErrorMessage = false;
                ShowDeleteModeView = false;
                ShowNotesView = true;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = true;
                IsDeletePluginChecked = false;

                if (!File.Exists(settingsFilePath))
                {
                    // Only the return value of this check is discarded. The settings file is then
                    // loaded whether or not it exists.
                    DataWriter.IsModesAvailable();
                    data.LoadDaXML(settingsFilePath);
                }
                else
                {
                    GPDetails.Clear();
                    ECommands.Clear();
                    Modes.Clear();
                    InstalledPlugins.Clear();
                    data.LoadDaXML(settingsFilePath);
                }

                /*Load ICPFile Source into Collections*/
                LoadCmds(data.GetECommands());
                LoadGPDetails(data.GetGPDetails());

                /*Capture the 1st Loaded GP SPKN Data details into the TextBoxes instead of ID selected to avoid emptying text boxes*/
                ModeBeingEdited = GPDetails.ElementAt(0);

                LoadCats(GetCategoryList());
                CatView = new CollectionViewSource { Source = ECategories }.View;
                OnPropertyChanged(nameof(CatView));

                /*Reset the Plugin Command Screen when new Mode is selected*/
                ResetCmdList();
            }
            else
            {
                ShowCmdSetOptionBtn = true;
                ShowCmdSetOpts = false;
                if (ESelectedMode != null)
                {
                    /*Edit existing mode*/
                    string designerFile = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName);

                    /*Loop through All XML files in the GP folder*/
                    IEnumerable<string> filesToWrite = Directory.EnumerateFiles(designerFile, Strings.XmlFileExt(), SearchOption.AllDirectories);
                    foreach (string file in filesToWrite)
                    {
                        try
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.Load(file);

                            #region Clear down all old pluginlist AddPluginListOldClearDown
                            /*Loop through all IDTypes-Tags 'GPList' -> 'SourceIDType'*/
                            XmlNodeList nodesIDType = xmlDoc.DocumentElement.ChildNodes;

                            foreach (XmlNode nodeIDType in nodesIDType)
                            {
                                if (nodeIDType.Name.Contains(Strings.GPList()))
                                {
                                    // GetNamedItem returns null when the attribute is absent, so
                                    // every GPList child is expected to carry a GPName attribute.
                                    // Every child of that list is likewise expected to carry
                                    // Key_Name.
                                    if (nodeIDType.Attributes.GetNamedItem(Strings.GPName()).Value == Strings.PluginListGPName())
                                    {
                                        /*Remove Installed Plugins from GPDetail List*/
                                        foreach (XmlNode detailnode in nodeIDType.ChildNodes)
                                        {
                                            if (detailnode.Attributes.GetNamedItem(Strings.Key_Name()).Value == Strings.PluginList())
                                            {
                                                // Matching uses Contains, so any plugin entry whose
                                                // CoreLoad merely includes the mode name is removed.
                                                // For example, mode "Fly" also matches "Flying".
                                                if (detailnode.Attributes.GetNamedItem(Strings.CoreLoad()).Value.Contains(ModeBeingEdited.ModeName))
                                                {
                                                    detailnode.ParentNode.RemoveChild(detailnode);
                                                    // The flag is set by attribute position, not name,
                                                    // so the tenth attribute of the GPList node must
                                                    // stay in that place in the file.
                                                    nodeIDType.Attributes[9].Value = Strings.FALSE_STR();
                                                }
                                            }
                                            /*Remove Empty Set Installed Plugin from GPDetail List*/
                                            if (detailnode.Attributes.GetNamedItem(Strings.Key_Name()).Value == Strings.GP_Detail())
                                            {
                                                // Contains is used here as well: an icon value that
                                                // includes the mode name anywhere causes the detail
                                                // entry to be removed.
                                                if (detailnode.Attributes.GetNamedItem(Strings.GPIcon()).Value.Contains(ModeBeingEdited.ModeName))
                                                {
                                                    detailnode.ParentNode.RemoveChild(detailnode);
                                                    nodeIDType.Attributes[9].Value = Strings.FALSE_STR();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            xmlDoc.Save(file);
                            xmlDoc = null;
                        }
                        catch (IOException ex)
                        {
                            Globals.Errors.IOError(ex.Message, file);
                        }
                    }
                    #endregion Clear down all old pluginlist AddPluginListOldClearDown

                    #region Save New GP Details GP EditPluginListNewSave
                    /*SAVE EXISTING MODE DATA ONLY*/
                    string filePath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ModeBeingEdited.ModeName);
                    filePath += Strings.LAUNCHER_FILETYPE();
                    
                    string designerFile2 = Path.Combine(Globals.PluginsDirectory, ESelectedMode.GPName, ESelectedMode.ModeType, ESelectedMode.ModeName);
                    designerFile2 += Strings.LAUNCHER_FILETYPE();
                    
                    /*Overwrite scenario to Default pluginPreset - if isFirstLoaded remove AFTER its been written to*/
                    if (ModeBeingEdited.FirstLoaded)
                    {
                        // The new file is written with FirstLoaded true, so the first-loaded
                        // marker moves with the mode to its new name before the old file is
                        // removed.
                        data.SaveNewModeXml(new GPDetail(ESelectedMode.GPName, ESelectedMode.GPIcon, ESelectedMode.ModeName, ESelectedMode.ModeType, ESelectedMode.LinkedTo, true, ESelectedMode.GPVideo, ESelectedMode.DIP, ESelectedMode.EID, ESelectedMode.PluginVersion, ESelectedMode.PluginDescription, ESelectedMode.PluginSetup, ESelectedMode.Ep1, ESelectedMode.Ep2, ESelectedMode.Ep3, ESelectedMode.Ep4, ESelectedMode.Ep5), FillNamesArraySavedMode());
                        try
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.Load(designerFile2);

                            /*EXISTING ONLY SET First to true. Write back to Original first loaded file pluginpreset*/
                            XmlNode nodes = xmlDoc.SelectSingleNode(Strings.DetailsXmlPath());
                            XmlElement attributeInfo = (XmlElement)nodes;
                            // The flag is also set on the new file after writing, so it holds even
                            // if the save did not carry it.
                            attributeInfo.SetAttribute(Strings.FirstLoaded(), Convert.ToString(true));
                            xmlDoc.Save(designerFile2);
                            xmlDoc = null;
                        }
                        catch (IOException ex)
                        {
                            Globals.Errors.IOError(ex.Message, designerFile2);
                        }

                        try
                        {
                            // File.Delete does not throw when the file is missing, so a rename
                            // that produced the same path would lose the file just written. Only
                            // IO failures on an existing file reach the handler.
                            File.Delete(filePath);
                        }
                        catch (IOException ex)
                        {
                            Globals.Errors.IOError(ex.Message, filePath);
                        }
                    }
                    else
                    {
                        /*Normal overwrite scenario*/
                        data.SaveNewModeXml(ESelectedMode, FillNamesArraySavedMode());
                        try
                        {
                            // The old mode file is removed after the new one is saved, so a failed
                            // save still leaves the original in place.
                            File.Delete(filePath);
                        }
                        catch (IOException ex)
                        {
                            Globals.Errors.IOError(ex.Message, filePath);
                        }
                    }
                    #endregion Save New GP Details GP EditPluginListNewSave

                    ShowErrorMessage = false;
                    ShowDeleteModeView = false;
                    ShowNotesView = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    IsUnlocked = true;
                    IsDeleteCmdSetChecked = false;
                    GPDetails.Clear();
                    ECommands.Clear();
                    Modes.Clear();

                    InstalledPlugins.Clear();

                    /*LOAD NEW PLUGIN 'ESelectedMode'*/
                    data.LoadDaXML(designerFile2);

                    /*GET SELECTED MODELS FOR SELECTED GP ELSE EMPTY "Modes" after save edit*/
                    GetModes(ModeBeingEdited.GPName);

                    /*Load ICPFile Source into Collections*/
                    LoadCmds(data.GetECommands());
                    LoadGPDetails(data.GetGPDetails());

                    /*Capture the 1st Loaded GP SPKN Data details into the TextBoxes instead of ID selected to avoid emptying text boxes*/
                    ModeBeingEdited = GPDetails.ElementAt(0);

                    LoadCats(GetCategoryList());
                    CatView = new CollectionViewSource { Source = ECategories }.View;
                    OnPropertyChanged(nameof(CatView));

                    /*Reset the Plugin Command Screen when new Mode is selected*/
                    ResetCmdList();
                }
                else
                {
                    ErrorMessage = Strings.ModeErrorChange();
                    ShowErrorMessage = true;
                }
            }
        }

        private void QuitApp()
        {
            Quitter.Quit();
        }

        private async Task CancelModeChangesTask()
        {
            ResetVars();

            if (InstallErrorFound)
            {
                if (!DataWriter.IsModesAvailable())
                {
                    ESelectedModeTypeBtn = null;
                    if (Modes.Count != 0) Modes.Clear();
                    // With no modes installed, the default XML is loaded so the collections below
                    // fill from a known file rather than from the last loaded one.
                    data.LoadDaXML(DEFAULT_XML_FILEPATH);
                    ModeBeingEdited = CreateDefaultModeXml();
                    GPDetails.Clear();
                    ECommands.Clear();
                    InstalledPlugins.Clear();

                    ModeBeingEdited.FirstLoaded = true;
                    IsFirstLoadedSelected = true;
                }
            }

            /*Load ICPFile Source into Collections*/
            LoadCmds(data.GetECommands());
            LoadGPDetails(data.GetGPDetails());
            /*Capture the 1st Loaded GP SPKN Data details into the TextBoxes instead of ID selected to avoid emptying text boxes*/
            ModeBeingEdited = GPDetails.ElementAt(0);
            // ElementAt(0) throws when no GP details were loaded. The file just loaded must
            // therefore contain at least one detail entry.
            LoadCats(GetCategoryList());
            CatView = new CollectionViewSource { Source = ECategories }.View;
            OnPropertyChanged(nameof(CatView));

            /*Reset the Plugin Command Screen when new Mode is selected*/
            ResetCmdList();
        }

        private async Task DuplicateModeConfirmTask()
        {
            // Without a chosen target mode nothing is cleared or reloaded, and the current list
            // stays as it was.
            if (ESelectedMode != null)
            {
                string designerFile = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName);

                IEnumerable<string> filesToWriteDup = Directory.EnumerateFiles(designerFile, Strings.XmlFileExt(), SearchOption.AllDirectories);
                foreach (string file in filesToWriteDup)
                {
                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(file);

                        #region Clear down all old pluginlist Duplicate
                        /*Loop through all IDTypes-Tags 'GPList' -> 'SourceIDType'*/
                        XmlNodeList nodesIDType = xmlDoc.DocumentElement.ChildNodes;

                        foreach (XmlNode nodeIDType in nodesIDType)
                        {
                            if (nodeIDType.Name.Contains(Strings.GPList()))
                            {
                                if (nodeIDType.Attributes.GetNamedItem(Strings.GPName()).Value == Strings.PluginListGPName())
                                {
                                    /*Remove Installed Plugins from GPDetail List*/
                                    foreach (XmlNode detailnode in nodeIDType.ChildNodes)
                                    {
                                        if (detailnode.Attributes.GetNamedItem(Strings.Key_Name()).Value == Strings.PluginList())
                                        {
                                            if (detailnode.Attributes.GetNamedItem(Strings.CoreLoad()).Value.Contains(ModeBeingEdited.ModeName))
                                            {
                                                detailnode.ParentNode.RemoveChild(detailnode);
                                                // Same positional write as in SaveMode: the tenth
                                                // attribute of the GPList node is set to the false
                                                // string.
                                                nodeIDType.Attributes[9].Value = Strings.FALSE_STR();
                                            }
                                        }
                                        /*Remove Empty Set Installed Plugin from GPDetail List*/
                                        if (detailnode.Attributes.GetNamedItem(Strings.Key_Name()).Value == Strings.GP_Detail())
                                        {
                                            if (detailnode.Attributes.GetNamedItem(Strings.GPIcon()).Value.Contains(ModeBeingEdited.ModeName))
                                            {
                                                detailnode.ParentNode.RemoveChild(detailnode);
                                                nodeIDType.Attributes[9].Value = Strings.FALSE_STR();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        xmlDoc.Save(file);
                        xmlDoc = null;
                        #endregion Clear down all old pluginlist Duplicate
                    }
                    catch (IOException ex)
                    {
                        Globals.Errors.IOError(ex.Message, file);
                    }
                }

                ShowCmdSetOptionBtn = true;
                ShowCmdSetOpts = false;

                string designerFile2 = Path.Combine(Globals.PluginsDirectory, ESelectedMode.GPName, ESelectedMode.ModeType, ESelectedMode.ModeName);
                designerFile2 += Strings.LAUNCHER_FILETYPE();

                ShowErrorMessage = false;
                ShowDeleteModeView = false;
                ShowNotesView = true;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = true;
                IsDeleteCmdSetChecked = false;
                GPDetails.Clear();
                ECommands.Clear();
                Modes.Clear();
                InstalledPlugins.Clear();

                // The duplicate target file is expected to exist already. This only reloads it
                // after the old plugin entries are cleared.
                data.LoadDaXML(designerFile2);

                /*GET SELECTED MODELS FOR SELECTED GP*/
                GetModes(ModeBeingEdited.GPName);

                /*Load ICPFile Source into Collections*/
                LoadCmds(data.GetECommands());
                LoadGPDetails(data.GetGPDetails());
                /*Capture the 1st Loaded GP SPKN Data details into the TextBoxes instead of ID selected to avoid emptying text boxes*/
                ModeBeingEdited = GPDetails.ElementAt(0);
                LoadCats(GetCategoryList());
                CatView = new CollectionViewSource { Source = ECategories }.View;
                OnPropertyChanged(nameof(CatView));

                /*Reset the Plugin Command Screen when new Mode is selected*/
                ResetCmdList();
            }
            else
            {
                /*Use current mode list as before*/
                ErrorMessage = Strings.ModeErrorCopy();
                ShowErrorMessage = true;
            }
        }

        /// <summary>
        /// Each handler ignores its command parameter and only awaits its matching operation, so
        /// exceptions surface through the returned task.
        /// </summary>
        private async Task ExecuteFirstCommand(object e)
        {
            await FirstCommandAsync();
        }

        private async Task ExecuteSecondCommand(object e)
        {
            await SecondCommandAsync();
        }

        private async Task ExecuteThirdCommand(object e)
        {
            await ThirdCommandAsync();
        }

        private async Task ExecuteFourthCommand(object e)
        {
            await FourthCommandAsync();
        }

        private async Task ExecuteFifthCommand(object e)
        {
            await FifthCommandAsync();
        }

        private async Task ExecuteSixthCommand(object e)
        {
            await SixthCommandAsync();
        }

        private async Task ExecuteSeventhCommand(object e)
        {
            await SeventhCommandAsync();
        }

        private async Task ExecuteEighthCommand(object e)
        {
            await EighthCommandAsync();
        }

        private async Task ExecuteNinthCommand(object e)
        {
            await NinthCommandAsync();
        }

        /// <summary>
        /// Reads the selected mode's commands file from disk. It returns true if any command
        /// element's name attribute equals daName exactly, case included.
        /// </summary>
        public bool CheckDuplicateCmdNameinOtherMode(string daName)
        {
            foreach (GPDetail modeinlist in InstalledPlugins)
            {
                // The file path is built from ESelectedMode, not from the matched entry. Every
                // installed entry with that mode name reads the same file.
                if (modeinlist.ModeName.Equals(ESelectedMode.ModeName, StringComparison.OrdinalIgnoreCase))
                {

                    // The file name is appended directly to the mode name without a separator. For
                    // example, ".../GP/Type/Mode" becomes ".../GP/Type/Mode" followed by the
                    // commands-file suffix.
                    string xmlForTaskUrl = Path.Combine(AppSettingsCore.AppPath + Globals.PluginsDirectory, ESelectedMode.GPName, ESelectedMode.ModeType, ESelectedMode.ModeName);
                    xmlForTaskUrl = xmlForTaskUrl + Properties.Resources.CommandsDotxml;
                    try
                    {
                        XmlReaderSettings settings = new XmlReaderSettings();
                        settings.IgnoreWhitespace = true;
                        settings.IgnoreComments = true;
                        settings.CloseInput = true;
                        XmlReader reader = XmlReader.Create(xmlForTaskUrl, settings);

                        while (reader.Read())
                        {
                            // Both the element name and the node type are checked, so end tags
                            // with the same name are skipped.
                            if (reader.Name.Equals(Properties.Resources.CommandElementName)
                                && reader.NodeType == XmlNodeType.Element)
                            {
                                var cmdForNameia = reader.GetAttribute(Properties.Resources.NamePrefix);
                                if (cmdForNameia == daName) 
                                {
                                    return true;
                                }

                            }

                        }
                        reader.Close();
                        reader.Dispose();
                    }

                    catch (IOException ex)
                    {
                        Globals.Errors.IOError(ex.Message, xmlForTaskUrl);
                    }

                }

            }
            return false;
        }

        private bool CheckIfNewCmdIsReq()
        {
            // True as soon as any command holds an action matching IsPhraseReleaseAction. False
            // when ECommands is empty.
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.ActionList.ToList().Any(IsPhraseReleaseAction))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False as soon as any command holds an action matching IsMainCmdAction. True when
        /// ECommands is empty.
        /// </summary>
        private bool CheckIfnotused()
        {
            foreach (ECommand commandinlist in ECommands)
            {
                if (commandinlist.ActionList.ToList().Any(IsMainCmdAction))
                {
                    return false;
                }
            }
            return true;
        }
        private void ShowModeNameInfo(string GP)
        {
            ShowModeNameMainButtons = true;

            Modes.Clear();
            GetModes(ModeBeingEdited.GPName);

            var daModeBeignEditedName = ModeBeingEdited.ModeName;


            ModeView = (CollectionView)new CollectionViewSource { Source = Modes }.View;
            OnPropertyChanged(nameof(ModeView));

            ModeView.Refresh();
            ModeView.Filter = mode => ((Mode)mode).GPName == GP;

            ModeView.SortDescriptions.Add(new SortDescription(nameof(Mode.ModeName), ListSortDirection.Ascending));
            OnPropertyChanged(nameof(ModeView));

            // With no modes for this GP, the edit state is turned on and the add state off.
            // Otherwise it is the reverse.
            if (ModeView.IsEmpty)
            {

                EditModeActive = true;
                AddModeActive = false;
            }
            else
            {
                EditModeActive = false; 
                AddModeActive = true;
            }
        }
        private async Task SaveModeAsync(ECommand e, ECommand.EAction action)
        {
            // Saving is refused while a sim command edit is open; the message shows for three
            // seconds and then the header returns.
            if (IsSimCmdEditActive)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = bn.짡짜();
                await Task.Delay(3000).ConfigureAwait(true);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
                return;
            }

            // The flag is set before the block check and is not cleared here, so it stays set even
            // when the save is blocked.
            Globals.SaveInProgress = true;

            if (!IsSaveBlocked())
            {
                ShowSavingIndicator = true;

                // The selected spoken command is stored in settings so it can be restored later;
                // with no selection that step is skipped.
                if (ESelectedCmd != null)
                {
                    Globals.Settings.E3 = ESelectedCmd.SpknCmd;
                    Globals.Settings.SaveESettings();
                    await Task.Delay(400).ConfigureAwait(true);
                }

                // The existing mode is written first, then the new-mode file is written with the
                // generated commands; Globals.Cleanup runs only after both.
                data.SaveXml(GPDetails, ECommands);
                await Task.Delay(400).ConfigureAwait(true);
                data.SaveNewModeXml(ModeBeingEdited, E1CmdCreator.CreateCommands());
                ShowSavingIndicator = false;
                await Task.Delay(200).ConfigureAwait(true);
                Globals.Cleanup();

            }

            return;
        }
        private async void CloneModeCmd()
        {
            if (IsSimCmdEditActive)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = EnglishStatics.CANT_CLONE_COMMAND_MESSAGE;

                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
            else if (ESelectedCmd != null)
            {
                if (CanUseExAdvCommands())
                {
                    // Set when any action of the selected command has the PF_D action type; those
                    // commands are not offered for cloning.
                    var flag = false;

                    foreach (var action in ESelectedCmd.ActionList)
                    {
                        if (action.EType == EnglishStatics.PF_D_ACTION_TYPE)
                        {
                            flag = true;
                        }
                    }

                    if (flag)
                    {
                        ShowNewActionHeader = false;
                        ShowErrorMessage = true;
                        ErrorMessage = EnglishStatics.UNSPPORTED_CMD;
                        // This message is shown for four seconds, longer than the three-second
                        // banners elsewhere.
                        await Task.Delay(4000);
                        ShowErrorMessage = false;
                        ShowNewActionHeader = true;
                    }
                    else
                    {
                        ShowNotesView = false;
                        EditModeActive = false;
                        AddModeActive = true;
                        IsUnlocked = false;
                        ESelectedAction = new ECommand.EAction();
                        // A short yield lets the UI apply the mode flags before the plugin list is
                        // filled.
                        await Task.Delay(5);

                        HelpContent = string.Format(EnglishStatics.ENTER_CMD_NAME_FOR_CLONING);
                        ShowLoadPluginView = true;

                        // Cleared before GetPluginData so the list is rebuilt rather than appended
                        // to.
                        InstalledPlugins.Clear();

                        GetPluginData();
                        ClonedFrom();
                        // Cleared after ClonedFrom so the user has to pick a target plugin.
                        ESelectedGamePlugin = null;
                    }
                }
                else
                {
                    ShowNewActionHeader = false;
                    ShowErrorMessage = true;
                    ErrorMessage = EnglishStatics.CANT_CLONE_COMMAND_MESSAGE;
                    // Unlike the path above, the editor stays unlocked when cloning is refused.
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    HelpContent = string.Format(EnglishStatics.ENTER_CMD_NAME_FOR_CLONING);
                    await Task.Delay(3000);
                    ShowErrorMessage = false;
                    ShowNewActionHeader = true;
                }
            }
        }

        private async void EditExVa()
        {
            if (IsSimCmdEditActive)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = EnglishStatics.CANT_CHANGE_MODE;
                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
            else
            {
                // Set before the busy check, so it applies even when nothing is saved.
                MyUC.EnableDS3PnP = true;

                if (!IsEditorBusy())
                {
                    ShowSavingIndicator = true;

                    if (ESelectedCmd != null)
                    {
                        // The selected spoken command is stored as E3 in settings before the
                        // command data is saved.
                        Globals.Settings.E3 = ESelectedCmd.SpknCmd;
                        Globals.Settings.SaveESettings();
                        await Task.Delay(400);
                    }

                    data.SaveXml(GPDetails, ECommands);
                    await Task.Delay(400);
                    ShowSavingIndicator = false;
                    await Task.Delay(200);

                    // Runs only after the indicator is hidden and a further 200 ms has passed.
                    MyUC.DisableAutoMapConfig();
                }
            }
        }

        private async void ExecuteHelp()
        {
            IsCmdsFiltered = false;
            ShowFilterButton = true;
            ShowFilterReset = false;
            ShowCategoryView = false;
            ShowCmdList = true;

            ESelectedCat = null;

            // A one-millisecond yield lets the category view close before the command view is
            // refreshed.
            await Task.Delay(1);

            // With DeferRefresh the filter and sort are applied in a single refresh when the block
            // ends.
            using (CmdView.DeferRefresh())
            {
                // Items that are not ECommand always pass; commands pass only when EnableBtn is
                // not null.
                CmdView.Filter = item => !(item is ECommand cmd) || cmd.EnableBtn != null;
                // A sort description is added on every call, so repeated calls stack duplicate
                // sorts on EC1.
                CmdView.SortDescriptions.Add(
                    new SortDescription(EC1, ListSortDirection.Ascending));
                OnPropertyChanged(nameof(ESelectedCmd));
            }

            // Forcing selection update to ensure details pane is sync'd.
            if (ESelectedCmd != null)
            {
                // When the selection is the command being edited, the view goes to the first item
                // and then back to that command so the current-item change is raised again.
                if (ESelectedCmd.SpknCmd == CmdBeingEdited.SpknCmd)
                {
                    foreach (var cmd in ECommands)
                    {
                        if (cmd.SpknCmd == CmdBeingEdited.SpknCmd)
                        {
                            CmdView.MoveCurrentToFirst();
                            CmdView.MoveCurrentTo(CmdBeingEdited);
                        }
                    }
                }
                else
                {
                    // Captured before the moves, because moving the current item can change
                    // ESelectedCmd.
                    var selected = ESelectedCmd;

                    foreach (var cmd in ECommands)
                    {
                        if (cmd.SpknCmd == ESelectedCmd.SpknCmd)
                        {
                            CmdView.MoveCurrentToFirst();
                            CmdView.MoveCurrentTo(selected);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the controller whose EID is the active mapping's, plus any entry HasDuplicate
        /// reports against the view's whole source collection, so each pad is offered once.
        /// </summary>
        private bool GPFilter(object e) => ((GPDetail)e).EID != AppServices.Mapping.GetActiveEID() && !HasDuplicate((IEnumerable<GPDetail>)GPView.SourceCollection, (GPDetail)e);
    }
}
