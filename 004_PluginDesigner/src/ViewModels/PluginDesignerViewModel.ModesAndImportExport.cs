/*
 * Drives the designer's mode and command-set screens. Each handler flips the view's visibility and
 * lock flags. Handlers that change content clear GPDetails, ECommands, Modes and InstalledPlugins,
 * call data.LoadDaXML on a mode file, reload commands, details and categories, set ModeBeingEdited
 * to the first loaded detail and call ResetCmdList. Mode files sit under
 * PluginsDirectory/GPName/ModeType/ModeName plus an extension. Import unpacks an archive into the
 * command-set directory, patches its mode file and copies it into the plugin, while export copies
 * the current mode file into that directory after AddSetExport has emptied it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Speech.Synthesis;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using NAudio.Wave;
using PluginDesigner.Models;
using PluginDesigner.Views;
using SimpleWPF.ViewModels;
using INPUT = InputManager.INPUT;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /*Close any open Xpadder ICP/IGP Designer and report it*/
        private bool ICPIGPAlreadyActive()
        {
            // The flag starts false and only the matches below can set it, so the method reports
            // whether at least one matching process was found.
            bool ICPIGPalreadyOpen = false;

            // Every running process is checked against both process names. Each match shows an
            // already-loaded error and is then killed. The loop never stops early, so every
            // matching process is ended, not just the first.
            Process[] objProcessesAll = Process.GetProcesses();
            foreach (Process objProcessEvery in objProcessesAll)
            {
                if (objProcessEvery.ProcessName == Strings.ICP_IGP_PROC_LAUNCHER_NAME())
                {
                    Globals.Errors.AlreadyLoadedError(Strings.ICPPlayer(), Strings.ICPLauncher(), Strings.ICPDesigner());
                    objProcessEvery.Kill();
                    ICPIGPalreadyOpen = true;
                }
                if (objProcessEvery.ProcessName == Strings.ICP_IGP_PROC_XPADDER_NAME())
                {
                    Globals.Errors.AlreadyLoadedError(Strings.ICPPlayer(), Strings.IGPLauncher(), Strings.IGPDesigner());
                    objProcessEvery.Kill();
                    ICPIGPalreadyOpen = true;
                }
            }

            // True means one or more processes were killed. The import and export openers use this
            // to skip opening their view in that case.
            if (ICPIGPalreadyOpen)
            {
                return true;
            }

            return false;
        }


        private void ResetVars()
        {
            // Returns the screen to normal editing: the command-set options collapse to their
            // button, the name field empties, the notes view shows, the editor unlocks,
            // ModeHasChanged goes false and errors hide.
            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;

            /*Return to 1st loaded Collection for Filtered Collecton from 'IsDeleted' Property on GPDetail. Filter applied with SetIsDeleted XAML Converter*/
            if (IsFirstLoadedSelected)
            {
                /*Return back to MODE we were on in XML that was the first loaded*/
                if (ModeBeingEdited.FirstLoaded.Equals(true))
                    IsFirstLoadedSelected = true;
                else
                    IsFirstLoadedSelected = false;
            }
            // The name view closes and ESelectedModeName is emptied, so the next name edit starts
            // blank.
            ShowEditModeNameView = false;
            ESelectedModeName = string.Empty;
            ShowNotesView = true;
            IsUnlocked = true;
            ModeHasChanged = false;
            ShowErrorMessage = false;
            InstalledPlugins.Clear();
        }

        private void CancelChangeMode()
        {
            // Backs out of the change-mode view without loading anything. Modes is emptied and the
            // chosen mode cleared. The type buttons are reselected from ModeBeingEdited's type, so
            // the type picker again matches the mode still loaded.
            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;
            Modes.Clear();
            ShowChangeModeView = false;
            ESelectedMode = null;
            ShowNotesView = true;
            IsUnlocked = true;
            SelectModeType(ModeBeingEdited.ModeType);
            ShowErrorMessage = false;
            InstalledPlugins.Clear();
        }

        private void LoadChangeMode()
        {
            // Both a mode type and a mode must be chosen. The type is checked first, so with
            // neither chosen only the type error shows.
            if (ESelectedModeTypeBtn == null)
            {
                ErrorMessage = Strings.ModeTypeErrorChange();
                ShowErrorMessage = true;
            }
            else if (ESelectedMode == null)
            {
                ErrorMessage = Strings.ModeErrorChange();
                ShowErrorMessage = true;
            }
            else
            {
                ShowCmdSetOptionBtn = true;
                ShowCmdSetOpts = false;
                /*Get the file/path from the selected Mode from the DropDownList*/
                string fileToLoad = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ESelectedModeTypeBtn.ModeType, ESelectedMode.ModeName);
                // The path is PluginsDirectory, the edited plugin's GPName, the chosen type and
                // the chosen mode name, plus the launcher extension. Only modes of the plugin
                // being edited can be reached from here.
                fileToLoad += Strings.LAUNCHER_FILETYPE();

                ShowNotesView = true;
                IsUnlocked = true;

                ShowChangeModeView = false;

                /*Clear all previous data*/
                GPDetails.Clear();
                // The collections are emptied before the load, so the new mode's commands and
                // details never mix with the old ones.
                ECommands.Clear();
                Modes.Clear();
                InstalledPlugins.Clear();

                /*Parse selected xml file and read dynamicList into CollectionView */
                data.LoadDaXML(fileToLoad);

                /*Load ICPFile Source into Collections*/
                LoadCmds(data.GetECommands());
                // GPDetails must hold at least one entry after loading, because ModeBeingEdited is
                // taken from ElementAt(0), which throws on an empty sequence.
                LoadGPDetails(data.GetGPDetails());

                /*Capture the 1st Loaded GP SPKN Data details into the TextBoxes instead of ID selected to avoid emptying text boxes*/
                ModeBeingEdited = GPDetails.ElementAt(0);

                /*Load the Categories Combobox*/
                LoadCats(GetCategoryList());
                // A fresh view over ECategories replaces the old one, and OnPropertyChanged is
                // raised for CatView so bound controls switch to it.
                CatView = new CollectionViewSource { Source = ECategories }.View;
                OnPropertyChanged(nameof(CatView));

                /*Reset the Plugin Command Screen when new Mode is selected*/
                ResetCmdList();

                ShowErrorMessage = false;

                /*Move Selected Command to first position in window*/
                if (ECommands.Count != 0)
                {
                    // CmdBeingEdited is kept across the mode change. If a command with the same
                    // spoken text exists in the new mode, the view moves to it; otherwise it moves
                    // to the first command. The loop does not break, so with duplicate texts the
                    // last match ends up current.
                    if (CmdBeingEdited != null)
                    {
                        bool foundCmd = false;
                        foreach (var item in ECommands)
                        {
                            if (item.SpknCmd == CmdBeingEdited.SpknCmd)
                            {
                                foundCmd = true;
                                CmdView.MoveCurrentTo(item);
                            }
                        }
                        if (!foundCmd)
                            CmdView.MoveCurrentToFirst();
                    }
                    else
                        CmdView.MoveCurrentToFirst();
                }
            }
        }


        private void ShowEditModeNameViewToTrue()
        {
            // Switches to edit mode rather than add mode, hides the duplicate-mode view and
            // empties the name field, leaving the editor unlocked.
            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;
            ShowNotesView = true;
            EditModeActive = true;
            AddModeActive = false;
            IsUnlocked = true;
            ShowDuplicateModeView = false;
            ESelectedModeName = string.Empty;
            ShowErrorMessage = false;
            InstalledPlugins.Clear();
        }

        private void CancelNewMode()
        {
            // Closes the new-mode view and leaves edit mode active with an empty name. This is the
            // same state the edit-name handler sets, except for which view it hides.
            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;
            ShowNotesView = true;
            EditModeActive = true;
            AddModeActive = false;
            IsUnlocked = true;
            ShowNewModeView = false;
            ESelectedModeName = string.Empty;
            ShowErrorMessage = false;
            InstalledPlugins.Clear();
        }

        private void ShowAddModeViewToTrue()
        {
            // Puts the screen into add mode and hides the delete view. Unlike the edit handlers,
            // it leaves ESelectedModeName as it is.
            IsUnlocked = true;
            EditModeActive = false;
            AddModeActive = true;
            ShowErrorMessage = false;
            ShowDeleteModeView = false;
            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;
            InstalledPlugins.Clear();
            ShowNotesView = true;
        }

        /// <summary>
        /// Nothing in the body is awaited, so the whole delete and reload runs to the end on the
        /// calling thread before the returned task completes.
        /// </summary>
        private async Task DeleteModeTask()
        {
            /*Check Numbers of Modes were on start: anything above 1 this is fine -- save remove of node for last*/
            if (IsModesAvailable())
            {
                // The whole plugin goes only when its box is ticked; otherwise the chosen mode's file alone.
                string installLocation = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName);
                // ESelectedMode wins when set; otherwise the mode being edited is the one deleted.
                GPDetail chosenMode = ESelectedMode ?? ModeBeingEdited;
                // Without the plugin tick box, only this one mode file is removed. The plugin's
                // folder and its other modes stay.
                if (!IsDeletePluginChecked)
                {
                    File.Delete(Path.Combine(installLocation, chosenMode.ModeType, chosenMode.ModeName + Properties.Resources.ModeFileExtension));
                }
                else
                {
                /*Remove the GP's detail nodes from all XML files in the Installation folder*/
                IEnumerable<string> filesToDelete = Directory.EnumerateFiles(Globals.PluginsDirectory, Strings.XmlFileExt(), SearchOption.AllDirectories);
                // Every XML file under the plugins directory, across all plugins, is opened. Each
                // node at the XPath built from the plugin-list path, GPName and the detail path is
                // removed, and the file is saved.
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
                        // Matches are removed from the last index down to zero. Each one is
                        // detached from its own parent, at whatever depth it sits.
                        for (int i = matchingNodes.Count - 1; i >= 0; i--)
                        {
                            matchingNodes[i].ParentNode.RemoveChild(matchingNodes[i]);
                        }
                        xmlDoc.Save(file);
                        xmlDoc = null;
                    }
                    catch (IOException ex)
                    {
                        // Only IOException is caught here. An XmlException from a malformed file
                        // is not handled in this method and propagates out of it.
                        Globals.Errors.IOError(ex.Message, file);
                    }
                }

                // The folder removal runs after the XML pass has finished with every file.
                DeleteModeFolder(installLocation);
                }

                ShowCmdSetOptionBtn = true;
                ShowCmdSetOpts = false;
                data.SetETransfertoLauncher();

                // Loaded next: the edited mode if it remains, else another mode of the plugin; with the
                // plugin gone, the mode the active mode file names, else a mode of another plugin.
                string settingsFilePath = Path.Combine(installLocation, ModeBeingEdited.ModeType, ModeBeingEdited.ModeName + Properties.Resources.ModeFileExtension);
                // After a plugin delete the edited mode's file is gone. The default plugin file is
                // loaded to read the active mode, and that mode's path is built from its first
                // detail. For example, plugin A deleted and the default file naming B, Type1, M1
                // gives PluginsDirectory/B/Type1/M1 plus the extension.
                if (!File.Exists(settingsFilePath) && IsDeletePluginChecked)
                {
                    data.LoadDaXML(Globals.DefaultPluginFile);
                    GPDetail active = data.GetGPDetails().ElementAt(0);
                    settingsFilePath = Path.Combine(Globals.PluginsDirectory, active.GPName, active.ModeType, active.ModeName + Properties.Resources.ModeFileExtension);
                }
                if (!File.Exists(settingsFilePath))
                {
                    // Falls back to the first XML file found, searching all plugins after a plugin
                    // delete or only this plugin's folder after a mode delete. If none is found,
                    // the previous path is kept.
                    settingsFilePath = Directory.EnumerateFiles(IsDeletePluginChecked ? Globals.PluginsDirectory : installLocation, Strings.XmlFileExt(), SearchOption.AllDirectories).FirstOrDefault() ?? settingsFilePath;
                }

                ShowErrorMessage = false;
                ShowDeleteModeView = false;
                ShowNotesView = true;
                EditModeActive = false;
                AddModeActive = true;
                IsUnlocked = true;
                // The tick box is reset only after it has chosen the search scope above.
                IsDeletePluginChecked = false;

                // With still no file, the load error is reported and LoadDaXML is called on that
                // same path. This branch does not clear the collections first, unlike the other
                // one.
                if (!File.Exists(settingsFilePath))
                {
                    Globals.Errors.PluginLoadError(Strings.ICPPluginDesigner());
                    /*LOAD ANOTHER PLUGIN*/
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
                // Details are loaded after commands, and ModeBeingEdited then becomes the first
                // detail of whatever file was loaded. That detail is written to the default plugin
                // file.
                LoadGPDetails(data.GetGPDetails());

                /*Capture the 1st Loaded GP SPKN Data details into the TextBoxes instead of ID selected to avoid emptying text boxes*/
                ModeBeingEdited = GPDetails.ElementAt(0);
                // The active mode file names the loaded mode, not one that was deleted.
                data.SaveNewModeXml(ModeBeingEdited, Globals.DefaultPluginFile);

                LoadCats(GetCategoryList());
                CatView = new CollectionViewSource { Source = ECategories }.View;
                OnPropertyChanged(nameof(CatView));

                /*Reset the Plugin Command Screen when new Mode is selected*/
                ResetCmdList();

                // The reload help text shows once the next mode is in place.
                HelpContent = Strings.PluginDesignerHelpReloadModeStr();
            }
            else
            {
                /*Reset back to new Mode after Delete XPadder install and have no more installs available.. cannot delete last mode if last install!!*/
                ModeBeingEdited = null;
                // Reached when IsModesAvailable reports nothing to fall back on. A default mode
                // from CreateDefaultModeXml becomes the one being edited, and every collection is
                // emptied.
                ModeBeingEdited = CreateDefaultModeXml();
                GPDetails.Clear();
                ECommands.Clear();
                Modes.Clear();
                InstalledPlugins.Clear();

                // The new default mode is marked first loaded, and the first-loaded selection
                // follows it.
                ModeBeingEdited.FirstLoaded = true;
                IsFirstLoadedSelected = true;

                LoadCats(GetCategoryList());
                CatView = new CollectionViewSource { Source = ECategories }.View;
                OnPropertyChanged(nameof(CatView));

                // The message receives ESelectedModeName before that value is emptied just below.
                LastPluginDeletedMsg(ESelectedModeName);

                /*Reset value back to empty after processing "NEW" mode and using delete*/
                ESelectedModeName = string.Empty;

                /*Setup for NEW for 1st Time use only when App has been removed from system or ...*/
                ResetCmdList();

                // A different reload help text marks the no-modes case.
                HelpContent = Strings.PluginDesignerHelpReloadMode1Str();
            }
        }


        /// <summary>
        /// Run Through Modes list and set isFirstLoaded to false in every mode file other than the selected one.
        /// </summary>
        private void SetSelectedAsFirstLoaded()
        {
            // Comparison is by ModeName only, so a mode of another type with the same name is also
            // skipped. The method clears the flag on the other files but never writes it on the
            // selected one.
            string selectedMode = ModeBeingEdited.ModeName;
            foreach (var mod in Modes)
            {
                if (mod.ModeName != selectedMode)
                {
                    /*Set the Default selection back to false*/
                    string selFileToLoad = Path.Combine(Globals.PluginsDirectory, mod.GPName, mod.ModeType, mod.ModeName);
                    selFileToLoad += Strings.LAUNCHER_FILETYPE();
                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(selFileToLoad);
                        XmlNode nodes = xmlDoc.SelectSingleNode(Strings.DetailsXmlPath());
                        XmlElement attributeInfo = (XmlElement)nodes;
                        // The attribute is written as Convert.ToString(false), which is the text
                        // False.
                        attributeInfo.SetAttribute(Strings.FirstLoaded(), Convert.ToString(false));
                        xmlDoc.Save(selFileToLoad);
                    }
                    catch (IOException ex)
                    {
                        Globals.Errors.IOError(ex.Message, selFileToLoad);
                    }
                }
            }
        }

        /// <summary>
        /// Open Import and Export CMD Sets. Cancel import and export if either is open on Export Sets or Import Sets tab.
        /// </summary>
        private void AddModeCmdSet()
        {
            // Closes whichever of the import or export views is open, restoring add mode, the
            // notes view and the action header. Both blocks run if both flags are set.
            if (ShowImportCmdSetView)
            {
                ShowImportCmdSetView = false;
                IsImportChecked = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
            if (ShowExportCmdSetView)
            {
                ShowExportCmdSetView = false;
                IsUnlocked = true;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = true;
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }

            ShowCmdSetOptionBtn = true;
            ShowCmdSetOpts = false;
            HelpContent = String.Format(Strings.AddSetStr());

            // AddSetExport empties the command-set directory, so a file copied there when export
            // opened is removed on cancel.
            AddSetExport();
        }

        /// <summary>
        /// Opens Import SPKN Commandset View
        /// </summary>
        private void AddModeCmdSetOpenImport()
        {
            // The view opens only when no conflicting process was found. If one was, it has been
            // killed and the view stays closed.
            if (!ICPIGPAlreadyActive())
            {
                HelpContent = Strings.PluginDesignerCmdSetImportStr();
                ShowImportCmdSetView = true;
                IsImportChecked = false;
                // IsUnlocked false locks the editor while the import view is open, and the notes
                // view and action header are hidden.
                IsUnlocked = false;
                EditModeActive = false;
                AddModeActive = true;
                ShowNotesView = false;
                ShowErrorMessage = false;
                ShowNewActionHeader = false;

                // Modes is refilled for the plugin being edited before any archive is picked.
                GetModes(ModeBeingEdited.GPName);
            }
        }

        private void AddModeCmdSetPerformImport()
        {
            // Import runs in order: pick a file, check its extension, reject a duplicate mode
            // name, extract, patch the mode file, copy it into the plugin, load it, then delete
            // the archive. An empty or cancelled pick does nothing.
            var file = _dialogService.ImportDialog();
            if (!String.IsNullOrEmpty(file))
            {
                ImportExportPath = file;
                var extension = Path.GetExtension(ImportExportPath);

                // The extension check uses string inequality, so it is exact and case-sensitive.
                if (extension != Strings.ImportFileExt())
                {
                    ShowErrorMessage = true;
                    ErrorMessage = Strings.FileIncorrectError();
                    IsImportChecked = false;
                }
                else
                {
                    string importModeName = Path.GetFileNameWithoutExtension(file);
                    // The archive's file name becomes the mode name checked for duplicates. For
                    // example, an archive named Racing gives the mode name Racing.
                    ESelectedModeName = importModeName;

                    if (CheckDuplicateModeName())
                    {
                        ShowErrorMessage = true;
                        ErrorMessage = Strings.ModeNameDuplicateError();
                        IsImportChecked = false;
                    }
                    else
                    {
                        ShowErrorMessage = false;

                        string destinationInfo = Strings.CMD_DIRECTORY_LOCATION;
                        try
                        {
                            // ExtractToDirectory throws IOException when a file in the archive
                            // already exists at the destination. That is reported, and processing
                            // goes on with whatever was extracted.
                            ZipFile.ExtractToDirectory(ImportExportPath, destinationInfo);
                        }
                        catch (IOException ex)
                        {
                            Globals.Errors.IOError(ex.Message, destinationInfo);
                        }

                        string designerFileModeName = Path.GetFileNameWithoutExtension(file);
                        string type = string.Empty;
                        // Subfolders are counted after extraction. Any subfolder at all sends the
                        // import down the error path, which deletes every file and subfolder in
                        // the command-set directory.
                        int countReadMes = Directory.EnumerateDirectories(Strings.CMD_DIRECTORY_LOCATION).Count();

                        if (countReadMes != 0)
                        {
                            ShowErrorMessage = true;
                            ErrorMessage = Strings.ImportCmdSetNoReadMeError();
                            IsImportChecked = false;

                            /*As there are errors delete any transferred files*/
                            DirectoryInfo errorFile = new DirectoryInfo(Strings.CMD_DIRECTORY_LOCATION);
                            foreach (var subFile in errorFile.GetFiles())
                                subFile.Delete();
                            foreach (var directorySub in errorFile.GetDirectories())
                                directorySub.Delete(true);
                        }
                        else
                        {
                            // Only the extracted file whose name equals the archive name is
                            // patched. Its plugin id becomes GPName, its source becomes
                            // GPName/GPName plus the icon suffix, and FirstLoaded becomes False.
                            // Its type attribute is read to choose the destination folder.
                            string[] xmlinfo = Directory.GetFiles(Strings.CMD_DIRECTORY_LOCATION, Strings.CmdSetFilePattern(), SearchOption.AllDirectories);
                            foreach (var xml in xmlinfo)
                            {
                                string xmlName = Path.GetFileNameWithoutExtension(xml);
                                if (xmlName == designerFileModeName)
                                {
                                    string tempXmlFile = Path.Combine(Strings.CMD_DIRECTORY_LOCATION, xmlName);
                                    tempXmlFile += Strings.LAUNCHER_FILETYPE();

                                    string designerFile = Path.Combine(ModeBeingEdited.GPName, ModeBeingEdited.GPName);
                                    designerFile += Strings.ImportCmdIco();/*Add GPDetail Icon to XML as part of TempModify*/
                                    try
                                    {
                                        XmlDocument xmlDoc = new XmlDocument();
                                        xmlDoc.Load(tempXmlFile);
                                        XmlNode nodes = xmlDoc.SelectSingleNode(Strings.DetailsXmlPath());
                                        XmlElement attributeInfo = (XmlElement)nodes;
                                        attributeInfo.SetAttribute(Strings.IDTypeGP(), ModeBeingEdited.GPName);
                                        attributeInfo.SetAttribute(Strings.SourceIDTypeSource(), designerFile);

                                        /*Get the Mode type from the imported file*/
                                        type = attributeInfo.GetAttribute(Strings.IDTypeTypeCapital());

                                        /*An imported mode is never the first loaded one*/
                                        attributeInfo.SetAttribute(Strings.FirstLoaded(), Convert.ToString(false));
                                        xmlDoc.Save(tempXmlFile);
                                        xmlDoc = null;
                                    }
                                    catch (IOException ex)
                                    {
                                        Globals.Errors.IOError(ex.Message, tempXmlFile);
                                    }
                                }
                            }
                            string fileNameMove = Path.GetFileNameWithoutExtension(ImportExportPath);
                            string controlPanelMoveLoc = Path.Combine(Strings.CMD_DIRECTORY_LOCATION, fileNameMove);
                            controlPanelMoveLoc += Strings.LAUNCHER_FILETYPE();
                            // If no file matched, type stays empty and Path.Combine skips it, so
                            // the target becomes the plugin folder's root.
                            string controlPanelMoveLocSub = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, type, fileNameMove);
                            controlPanelMoveLocSub += Strings.LAUNCHER_FILETYPE();
                            string savelocation = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, type);
                            // The target is built from the type attribute inside the imported
                            // file, so it must resolve inside this plugin's folder. If it does
                            // not, the directory is emptied and the import stops with an error.
                            if (!IsPathWithinFolder(controlPanelMoveLocSub, Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName)))
                            {
                                ShowErrorMessage = true;
                                ErrorMessage = Strings.FileIncorrectError();
                                IsImportChecked = false;

                                /*As there are errors delete any transferred files*/
                                DirectoryInfo errorFile = new DirectoryInfo(Strings.CMD_DIRECTORY_LOCATION);
                                foreach (var subFile in errorFile.GetFiles())
                                    subFile.Delete();
                                foreach (var directorySub in errorFile.GetDirectories())
                                    directorySub.Delete(true);
                                return;
                            }
                            if (!Directory.Exists(savelocation))
                            {
                                Directory.CreateDirectory(savelocation);
                            }
                            try
                            {
                                // File.Copy without overwrite throws IOException if a mode of that
                                // name already exists in the type folder. That is reported, and
                                // the load below still runs on the existing file.
                                File.Copy(controlPanelMoveLoc, controlPanelMoveLocSub);
                            }
                            catch (IOException ex)
                            {
                                Globals.Errors.IOError(ex.Message, controlPanelMoveLocSub);
                            }

                            GPDetails.Clear();
                            ECommands.Clear();
                            Modes.Clear();
                            InstalledPlugins.Clear();

                            // The copied file in the plugin folder is loaded, not the temporary
                            // one.
                            data.LoadDaXML(controlPanelMoveLocSub);
                            GetModes(ModeBeingEdited.GPName);/*Load previous selected mode may be other GP thus changes to mode collection*/

                            /*Load the imported mode into the Collections*/
                            LoadCmds(data.GetECommands());
                            LoadGPDetails(data.GetGPDetails());

                            /*Capture the 1st Loaded GP SPKN Data details into the TextBoxes instead of ID selected to avoid emptying text boxes*/
                            ModeBeingEdited = GPDetails.ElementAt(0);

                            LoadCats(GetCategoryList());
                            CatView = new CollectionViewSource { Source = ECategories }.View;
                            OnPropertyChanged(nameof(CatView));

                            /*Reset the Plugin Command Screen when new Mode is selected*/
                            ResetCmdList();

                            ShowImportCmdSetView = false;
                            IsImportChecked = false;
                            IsUnlocked = true;
                            EditModeActive = false;
                            AddModeActive = true;
                            ShowNotesView = true;
                            ShowErrorMessage = false;
                            ShowNewActionHeader = true;
                            ShowCmdSetOptionBtn = true;
                            ShowCmdSetOpts = false;
                            // AddSetExport then clears the extracted files out of the command-set
                            // directory.
                            AddSetExport();

                            /*Delete the imported archive*/
                            try
                            {
                                // The archive that was picked is itself deleted at the end of the
                                // import.
                                File.Delete(ImportExportPath);
                            }
                            catch (IOException ex)
                            {
                                Globals.Errors.IOError(ex.Message, ImportExportPath);
                            }
                        }
                    }
                }
            }
        }

        private static bool IsPathWithinFolder(string path, string folder)
        {
            // Both paths are made full, and exactly one separator is appended to the folder, so a
            // sibling folder with a longer name does not match. With folder C:\P\A, C:\P\A\T\m
            // passes and C:\P\AB\m fails. Case is ignored.
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Opens ExportSetView
        /// </summary>
        private void AddModeCmdSetOpenExport()
        {
            if (!ICPIGPAlreadyActive())
            {
                // Export is refused with a help message while locked or under the non-licensed
                // status. Only the last branch prepares anything.
                if (IsWGILocked)
                {
                    HelpContent = Strings.PluginDesignerCmdSetExportLockedStr();
                }
                else if (Globals.Settings.LicenseStatus == Strings.NonWELDETROLicenseStatus())
                {
                    HelpContent = String.Format(Strings.WELDETROExportNonWELDETROStr());
                }
                else
                {
                    HelpContent = Strings.PluginDesignerCmdSetExportStr();

                    /*Clear the Dir before anything inserted*/
                    AddSetExport();

                    /*Prepare for Export view*/
                    ShowExportCmdSetView = true;
                    IsUnlocked = false;
                    IsImportChecked = false;
                    IsUnlocked = true;
                    EditModeActive = false;
                    AddModeActive = true;
                    ShowNotesView = true;
                    ShowErrorMessage = false;
                    ShowNewActionHeader = false;

                    /*Copy the mode file into the command set directory*/
                    string designerFileModeName = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ModeBeingEdited.ModeName);
                    // The current mode's file is copied into the command-set directory under the
                    // same mode name. The directory has just been emptied by AddSetExport, so the
                    // copy does not meet an existing file.
                    designerFileModeName += Strings.LAUNCHER_FILETYPE();

                    string moveDestination = Path.Combine(Strings.CMD_DIRECTORY_LOCATION, ModeBeingEdited.ModeName);
                    moveDestination += Strings.LAUNCHER_FILETYPE();
                    try
                    {
                        File.Copy(designerFileModeName, moveDestination);
                    }
                    catch (IOException ex)
                    {
                        Globals.Errors.IOError(ex.Message, moveDestination);
                    }
                }
            }
        }

        private void AddSetExport()
        {
            // Files matching the set pattern are deleted in every subfolder first, then matching
            // folders. Each failure is reported and the loop moves on.
            string[] filepaths = Directory.GetFiles(Strings.CMD_DIRECTORY_LOCATION, Strings.CmdSetFilePattern(), SearchOption.AllDirectories);
            foreach (var file in filepaths)
            {
                /*Clear down any file left in the directory*/
                try
                {
                    File.Delete(file);
                }
                catch (IOException ex)
                {
                    Globals.Errors.IOError(ex.Message, Strings.CMD_DIRECTORY_LOCATION);
                }
            }
            string[] dirPath = Directory.GetDirectories(Strings.CMD_DIRECTORY_LOCATION, Strings.CmdSetDirPattern(), SearchOption.AllDirectories);
            foreach (var dir in dirPath)
            {
                /*Picks up empty folder if Exists then clears down*/
                try
                {
                    // Without the recursive flag, this removes only empty folders. A folder that
                    // still holds files throws IOException, which is reported and skipped.
                    Directory.Delete(dir);
                }
                catch (IOException ex)
                {
                    Globals.Errors.IOError(ex.Message, Strings.CMD_DIRECTORY_LOCATION);
                }
            }
        }

        private void MouseSettings()
        {
            // Returns the mouse panel to its type-picker state: only the type list and record
            // button show, key lock is off, no key is chosen, and every position and scale is
            // zero.
            MouseLabel = Strings.MouseModeStr();
            ShowMouseTypes = true;
            ShowMouseBackBtn = false;
            ShowMouseBtns = false;
            ShowScrollBox = false;
            ShowMouseMoveBox = false;
            ShowScaleAdjust = false;
            ShowScaleAdjustEnd = false;
            ShowMouseInstructions = false;
            ShowMouseRecBox = false;
            ShowMouseAddBtn = false;
            ShowAbsMouseRecBtn = false;

            EndLocation(); StartLocation();
            KeyLockStatus = false;
            ESelectedKey = string.Empty;
            MouseButtonsEnabled = true;
            EMousePosX = 0; EMousePosY = 0; EStartPosX = 0; EStartPosY = 0; EEndPosX = 0; EEndPosY = 0; XScaleEnd = 0.00; YScaleEnd = 0.00; XScale = 0; YScale = 0;
            ShowMouseRecBtn = true;
            ShowMouseStopBtn = false;
        }

        private void ReselectCmdFiltered()
        {
            // With commands loaded, the selected command becomes the one being edited, and the
            // list is swapped for the category view with the filter reset showing. With no
            // commands, nothing changes.
            if (ECommands.Count != 0)
            {
                CmdBeingEdited = ESelectedCmd;
                ShowCategoryView = true;
                ShowCmdList = false;
                ShowFilterButton = false;
                ShowFilterReset = true;
            }
        }




        /// <summary>
        /// Steps XScale down by 0.01 while above -1, then rounds to two places so steps don't
        /// drift. For example, 0.1 minus 0.01 is 0.09000000000000001 before rounding and 0.09
        /// after. At -1 further decreases stop.
        /// </summary>
        private void DecreaseXScale()
        {
            if (XScale > -1)
            {
                XScale -= 0.01;
                XScale = Math.Round(XScale, 2);
            }
        }

        private void IncreaseXScale()
        {
            // Mirrors the decrease: from 0.99 one step gives 1.0, after which increases stop,
            // keeping XScale within -1 to 1.
            if (XScale < 1)
            {
                XScale += 0.01;
                XScale = Math.Round(XScale, 2);
            }
        }

        private void DecreaseYScale()
        {
            // Same 0.01 step and rounding for YScale, stopping once it reaches -1.
            if (YScale > -1)
            {
                YScale -= 0.01;
                YScale = Math.Round(YScale, 2);
            }
        }

        private void IncreaseYScale()
        {
            // Raises YScale by 0.01 with rounding, stopping once it reaches 1.
            if (YScale < 1)
            {
                YScale += 0.01;
                YScale = Math.Round(YScale, 2);
            }
        }

        private void DecreaseXScaleEnd()
        {
            // The end scale uses the same 0.01 step and two-place rounding, bounded below at -1.
            if (XScaleEnd > -1)
            {
                XScaleEnd -= 0.01;
                XScaleEnd = Math.Round(XScaleEnd, 2);
            }
        }
    }
}
