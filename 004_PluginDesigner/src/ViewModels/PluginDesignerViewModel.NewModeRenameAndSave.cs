using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using SimpleWPF.ViewModels;
using PluginDesigner.Models;
using System.Windows.Forms;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {

        /// <summary>
        /// These are the mode categories a user can choose when creating a mode.
        /// </summary>
        public enum daModeTypes
        {
            Character,
            Vehicle,
            Interface,
            Misc
        };

        #region When Creating A New Mode

        //Starts the new mode type elements
        public async Task MakeSimCmdBinding_Async()
        {
            //Check that no fields are blank
            if (String.IsNullOrWhiteSpace(ESelectedModeName))
            {
                ErrorMessage = Localization.PleaseEnterModeName;
                ShowErrorMessage = true;
            }
            else if (ESelectedNewModeType == null)
            {
                ErrorMessage = Localization.PleaseEnterModeType;
                ShowErrorMessage = true;
            }
            // Check that the name doesn't start or end with a blank space
            else if (ESelectedModeName != ESelectedModeName.TrimStart())
            {
                ErrorMessage = Localization.Mode_name_can_not_start_with_blank_space;
                ShowErrorMessage = true;
            }
            else if (ESelectedModeName != ESelectedModeName.TrimEnd())
            {
                ErrorMessage = Localization.Mode_name_can_not_end_with_blank_space;
                ShowErrorMessage = true;
            }
            else if (CheckDuplicateModeName() == true)
            {
                ErrorMessage = Localization.Duplicate_mode_found_add_mode;
                ShowErrorMessage = true;
            }
            else
            {
                // Validation stops at the first failing check and shows one message; nothing is
                // written to disk unless every check passes.
                ShowCmdSetOptionBtn = true;
                ShowCmdSetOpts = false;
                ShowErrorMessage = false;

                //Declare path data
                string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ESelectedNewModeType.ModeType);

                //if directory does not exist the make the directory
                if (Directory.Exists(path) == false)
                {
                    try
                    {
                        //If the selected type folder doesn't exist in the GP folder, make it
                        Directory.CreateDirectory(path);
                    }
                    catch (IOException ex)
                    {
                        Globals.Errors.IOError(ex.Message, path);
                    }
                    catch (UnauthorizedAccessException uaEx)
                    {
                        Globals.Errors.AccessError(uaEx.Message, path);
                    }
                }

                //complete path data - add new mode name and file extention
                string fileName = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ESelectedNewModeType.ModeType, ESelectedModeName);
                // The file name is the mode name plus the extension held in Localization.TA, so a
                // mode is found on disk by its name and the rename below has to move the file to
                // match.
                fileName = fileName + Localization.TA;

                //Create the xml writer settings
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                //initialise the xml writer with the file path and writer settings
                XmlWriter writer = XmlWriter.Create(fileName, settings);

                //Get the plugin icon name
                string GPIconName = Path.GetFileName(ModeBeingEdited.GPIcon);

                // The icon is stored as a path relative to the game folder (plugin folder plus
                // icon file name), not as the full path the icon was picked from.
                string GPIconPath = Path.Combine(ModeBeingEdited.GPName, GPIconName);

                // If writing fails, the error is reported but the method still goes on to reload
                // from fileName, so the reload below reads whatever ended up in the file.
                try
                {
                    //set elements and attributes in the new .ta file

                    //make the start of a new document
                    writer.WriteStartDocument();
                    //make the start of the root element
                    writer.WriteStartElement(Localization.daRootElementName);

                    //add a comment
                    writer.WriteComment(Localization.DateModifiedComment);

                    //start the element to hold the attributes
                    writer.WriteStartElement(Localization.daElementName);

                    //make the attributes and add the values
                    writer.WriteAttributeString(Localization.gpAttributeName, ModeBeingEdited.GPName);
                    writer.WriteAttributeString(Localization.daGPIconNameTA, GPIconPath);
                    writer.WriteAttributeString(Localization.daNameAttName, ESelectedModeName);
                    writer.WriteAttributeString(Localization.daTypeAttName, ESelectedNewModeType.ModeType);
                    // A new mode is always written with the first-loaded flag as "False"; only
                    // EditModeName sets it to the checkbox value.
                    writer.WriteAttributeString(Localization.daDateModifiedAttName, Convert.ToString(false));
                    writer.WriteAttributeString(Localization.daGPLinkedTo, ModeBeingEdited.LinkedTo);
                    writer.WriteAttributeString(Localization.daGPVideo, ModeBeingEdited.GPVideo);
                    writer.WriteAttributeString(Localization.daGPDIP, ModeBeingEdited.DIP);
                    writer.WriteAttributeString(Localization.daGPEID, ModeBeingEdited.EID);
                    writer.WriteAttributeString(Localization.daGPPluginVersion, ModeBeingEdited.PluginVersion);
                    writer.WriteAttributeString(Localization.daGPPluginDescription, ModeBeingEdited.PluginDescription);
                    writer.WriteAttributeString(Localization.daGPPluginSetup, ModeBeingEdited.PluginSetup);

                    writer.WriteAttributeString(Localization.daGPEp1, ModeBeingEdited.Ep1);
                    writer.WriteAttributeString(Localization.daGPEp2, ModeBeingEdited.Ep2);
                    writer.WriteAttributeString(Localization.daGPEp3, ModeBeingEdited.Ep3);
                    writer.WriteAttributeString(Localization.daGPEp4, ModeBeingEdited.Ep4);
                    writer.WriteAttributeString(Localization.daGPEp5, ModeBeingEdited.Ep5);

                    //end the attributes element
                    writer.WriteEndElement();

                    //End this element
                    writer.WriteFullEndElement();

                    //End the root elemant and document
                    writer.WriteEndDocument();

                    //flush the writer
                    writer.Flush();

                    //close the writer
                    writer.Close();
                }
                catch (IOException ex)
                {
                    Globals.Errors.IOError(ex.Message, fileName);
                }
                catch (UnauthorizedAccessException uaEx)
                {
                    Globals.Errors.AccessError(uaEx.Message, fileName);
                }

                ShowNotesView = true;
                EditModeActive = true;
                AddModeActive = false;
                IsUnlocked = true;
                ShowNewModeView = false;

                GPDetails.Clear();
                ECommands.Clear();
                Modes.Clear();
                InstalledPlugins.Clear();
                data.LoadDaXML(fileName);
                // The short wait comes after the load and before its results are read, and keeps
                // that order.
                await Task.Delay(200);
                LoadCmds(data.GetECommands());
                LoadGPDetails(data.GetGPDetails());
                GetModes(ModeBeingEdited.GPName);
                // Every list is cleared and refilled from the file just written, so the first
                // GPDetails entry becomes the mode being edited and the old object is dropped.
                ModeBeingEdited = GPDetails.ElementAt(0);
                LoadCats(GetCategoryList());
                CatView = (CollectionView)new CollectionViewSource { Source = ECategories }.View;
                OnPropertyChanged(Localization.Temp);
                ResetCmdList();
                SelectModeType(ModeBeingEdited.ModeType);
            }
        }
        #endregion

        //Saves the command binding info to the .xml file
        public async Task saveChanges()
        {
            // Check if the user is editing binding on a sim command
            if (IsSimCmdEditActive)
            {
                ShowNewActionHeader = false;
                ShowErrorMessage = true;
                ErrorMessage = Localization.NeverEditCommandsWarning;
                // The warning stays visible for three seconds, then the action header comes back;
                // nothing is saved in this branch.
                await Task.Delay(3000);
                ShowErrorMessage = false;
                ShowNewActionHeader = true;
            }
            else
            {
                //simulate the key press
                InputManager.Keyboard.KeyPress((Keys)Enum.Parse(typeof(Keys), Localization.RKey), Convert.ToInt32(5));

                //turn on the saving indicator
                ShowSavingIndicator = true;

                //if the selected command is not null
                //save the spoken binding
                if (ESelectedCmd != null)
                {
                    //save the spoken command to the settings
                    Globals.Settings.E3 = ESelectedCmd.SpknCmd;
                    // The spoken command is only stored in the settings when a command is
                    // selected; the XML is saved in both cases.
                    Globals.Settings.SaveESettings();

                    //and add a delay to allow the saving graphic to be displayed
                    await Task.Delay(20);
                }

                //save the XML
                data.SaveXml(GPDetails, ECommands);
                await Task.Delay(20);
                // The details and commands are saved first, then the mode file, with a short wait
                // between the two saves.
                data.SaveNewModeXml(ModeBeingEdited, Globals.DefaultPluginFile);
                //and rehighlight the saved command in the list as it stands
                CmdView.MoveCurrentTo(ESelectedCmd);
                ShowSavingIndicator = false;
            }
        }

        //Edits the mode name
        public async Task EditModeName()
        {
            //Check that the editing field is not blank
            if (String.IsNullOrWhiteSpace(ESelectedModeName))
            {
                ErrorMessage = Localization.PleaseEnterModeName;
                ShowErrorMessage = true;
            }
            // Check that the name doesn't start or end with a blank space
            else if (ESelectedModeName != ESelectedModeName.TrimStart())
            {
                ErrorMessage = Localization.Mode_name_can_not_start_with_blank_space;
                ShowErrorMessage = true;
            }
            else if (ESelectedModeName != ESelectedModeName.TrimEnd())
            {
                ErrorMessage = Localization.Mode_name_can_not_end_with_blank_space;
                ShowErrorMessage = true;
            }
            else if (CheckDuplicateModeNameOnEdit() == true)
            {
                ErrorMessage = Localization.Duplicate_mode_found_add_mode;
                ShowErrorMessage = true;
            }
            else
            {
                ShowCmdSetOptionBtn = true;
                ShowCmdSetOpts = false;
                ShowErrorMessage = false;

                //Get the original mode file name and path
                string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ModeBeingEdited.ModeName);
                path = path + Localization.TA;

                //get the new mode name and file name
                string newModeName = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ESelectedModeName);
                newModeName = newModeName + Localization.TA;

                //rename the file

                try
                {
                    // When the move fails, the error is reported and the steps below still run
                    // against the new file name.
                    File.Move(path, newModeName);
                }
                catch (IOException ex)
                {
                    Globals.Errors.IOError(ex.Message, newModeName);
                }

                await Task.Delay(100);
                //if the first loaded checkbox is not shown then set true
                if (ShowChangeFirstLoaded == false)
                {
                    // With the checkbox hidden, the mode is always treated as the first loaded
                    // one.
                    IsFirstLoadedSelected = true;
                }

                //If the first loaded check box is checked they set true
                if (IsFirstLoadedSelected == true)
                {
                    ModeBeingEdited.FirstLoaded = true;
                }

                //get the selected mode type path
                string newPath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, ModeBeingEdited.ModeType);

                //Get all the TA files in the directory
                string[] fileArray = Directory.GetFiles(newPath, Localization.TAPattern);

                //Loop through all the directory files
                foreach (string file in fileArray)
                {
                    //only update the renamed mode file
                    if (file.Equals(newModeName))
                    {
                        try
                        {
                            //Create the XML document
                            XmlDocument doc = new XmlDocument();

                            //load the document
                            doc.Load(file);

                            // The description node is looked up with an XPath held in
                            // Localization, and its attributes are then set through a cast to
                            // XmlElement.
                            XmlNode SDF = doc.SelectSingleNode(Localization.daDescriptionNode);

                            XmlElement SDFElement = (XmlElement)SDF;

                            //Update the Modified date flag
                            SDFElement.SetAttribute(Localization.daDateModifiedAttName, Convert.ToString(IsFirstLoadedSelected));
                            SDFElement.SetAttribute(Localization.daNameAttName, ESelectedModeName);

                            //and save the file
                            doc.Save(file);

                            //clean up the xmldocument
                            doc = null;
                            doc = null;
                            SDF = null;
                            SDFElement = null;

                        }
                        catch (IOException ex)
                        {
                            Globals.Errors.IOError(ex.Message, file);
                        }
                    }
                }


                //With the original mode file/s updated the plugin directory needs to be updated with the new mode name
                await Task.Delay(100);
                // This pass runs after the rename, while ModeBeingEdited still holds the old name,
                // which the Contains test below relies on.
                string pluginsDir = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName);
                // Every mode file under the plugin folder, in all type subfolders, is searched,
                // because any mode may point at the renamed one.
                IEnumerable<string> xmlFiles = Directory.EnumerateFiles(pluginsDir, Localization.TAPattern, SearchOption.AllDirectories);

                foreach (string file in xmlFiles)
                {

                    try
                    {
                        XmlDocument doc2 = new XmlDocument();
                        doc2.Load(file);

                        //Get all the action elements in the file
                        foreach (XmlNode node in doc2.GetElementsByTagName(Localization.daEntryTagName))
                        {

                            // Only change-mode actions are touched; any other action keeps its
                            // value even when it contains the old mode name.
                            if (node.Attributes.GetNamedItem(Localization.daPathAttributeName).Value == Localization.daCopyAttributeVal)
                            {
                                //every change-mode action to the renamed mode needs to name it anew
                                if (node.Attributes.GetNamedItem(Localization.daValueAttributeName).Value == Path.Combine(ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ModeBeingEdited.ModeName) + Localization.TA)
                                {
                                    // The stored path is relative: plugin folder, mode type
                                    // folder, then the new mode name plus the extension.
                                    string pickedFilePath = Path.Combine(ModeBeingEdited.GPName, ModeBeingEdited.ModeType, ESelectedModeName);
                                    pickedFilePath = pickedFilePath + Localization.TA;
                                    // The new value is written to the second attribute by
                                    // position, so the value attribute has to stay second in each
                                    // entry element.
                                    node.Attributes[1].Value = pickedFilePath;
                                }
                            }
                        }
                        doc2.Save(file);
                        doc2 = null;
                    }
                    catch (IOException ex)
                    {
                        Globals.Errors.IOError(ex.Message, file);
                    }

                }



                //update the screen
                ShowNotesView = true;
                IsUnlocked = true;
                EditModeActive = true;
                AddModeActive = false;
                ShowEditModeNameView = false;

                //set the screen for the edit mode and reload
                GPDetails.Clear();
                ECommands.Clear();
                Modes.Clear();
                InstalledPlugins.Clear();
                data.LoadDaXML(newModeName);
                // Unlike in MakeSimCmdBinding_Async, the modes are listed here before the commands
                // and details are loaded, still using the plugin name from the mode that was
                // loaded before.
                GetModes(ModeBeingEdited.GPName);
                LoadCmds(data.GetECommands());
                LoadGPDetails(data.GetGPDetails());
                ModeBeingEdited = GPDetails.ElementAt(0);
                // The active mode file names the mode under its new name, as a save would.
                data.SaveNewModeXml(ModeBeingEdited, Globals.DefaultPluginFile);
                LoadCats(GetCategoryList());
                CatView = (CollectionView)new CollectionViewSource { Source = ECategories }.View;
                OnPropertyChanged(Localization.Temp);
                ResetCmdList();

                //if this mode is the new first loaded mode then update the screen
                if (IsFirstLoadedSelected == true)
                {
                    SetSelectedAsFirstLoaded();
                }
                // The checkbox is cleared so the next rename starts unchecked.
                IsFirstLoadedSelected = false;
            }

        }

        #region Other Methods

        //Shows the command set options after a short delay
        public async Task CopyGP()
        {
            // The short wait lets the caller's UI update happen before the options panel shows.
            await Task.Delay(5);
            ShowCmdSetOpts = true;
            ShowCmdSetOptionBtn = false;
        }
        #endregion

    }
}
