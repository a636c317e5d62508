using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.IO;
using PluginDesigner.Models;
using System.Windows;

namespace PluginDesigner.Services
{
    /// <summary>
    /// Reads and writes plugin XML through static state, so every instance shares the same loaded
    /// document and file path.
    /// </summary>
    public class DataService
    {

        /// <summary>
        /// Set only by LoadDaXML; SaveXml writes back to this path, so saving before any load hands
        /// a null path to XmlWriter.Create.
        /// </summary>
        static string path;

        #region Load XML File Data

        /// <summary>
        /// Static and shared; GetGPDetails and GetECommands read it, so they throw if no document
        /// is loaded or NulldaXML has cleared it.
        /// </summary>
        public static XmlDocument doc;
        //method to load xmlGP
        public void LoadDaXML(string daName)
        {
            // Only IOException is reported; a malformed file raises XmlException, which is not
            // caught and reaches the caller.
            try
            {
                // The path is stored before loading, so a failed load still leaves SaveXml
                // pointing at this file.
                path = daName;
                doc = new XmlDocument();
                doc.Load(path);

            }
            catch (IOException e)
            {
                Globals.Errors.IOError(e.Message, path);
            }
        }

        /// <summary>
        /// After this call, GetGPDetails and GetECommands throw until LoadDaXML is called again.
        /// </summary>
        public void NulldaXML()
        {
            doc = null;
        }

        #endregion

        
        #region TransferCommand

        /// <summary>
        /// Must be loaded through LoadCopyToXML before CopyToOtherCmdSet, which appends into it and
        /// saves it.
        /// </summary>
        public static XmlDocument doc2; //It's just a container for the destination eCommands

        /// <summary>
        /// Load errors are not caught here, so a missing or malformed destination throws to the
        /// caller.
        /// </summary>
        public void LoadCopyToXML(string daDestinationXML)
        {
            doc2 = new XmlDocument();
            doc2.Load(daDestinationXML);
        }

        //method that transfers the eCommand from sim's xml to other character
        public void CopyToOtherCmdSet(string daDestinationXML)
        {
            string tempFile = Path.Combine(Utility.Paths.TempFolder(), Res.Strings.CopyCmdFile());
            XmlDocument doc1 = new XmlDocument();
            if (File.Exists(tempFile))
            {
                doc1.Load(tempFile); //sim's ecommand 

                // Every child of the temp root is imported, not only eCommand elements, so
                // comments and whitespace nodes come across too.
                XmlNodeList nodes = doc1.DocumentElement.ChildNodes;//list all sim's ecommand
                foreach (XmlNode ecommands in nodes)
                {
                    // ImportNode with deep=true copies each node with its eAction children into
                    // doc2, which AppendChild requires because the node comes from another
                    // document.
                    XmlNode importedNode = doc2.ImportNode(ecommands, true);
                    doc2.DocumentElement.AppendChild(importedNode);
                }
            }
            else
            {
                // The missing-file case only shows a message; the save below still runs and
                // rewrites the destination unchanged.
                Globals.Errors.IOError(Res.Strings.CopyCmdMissing(), tempFile);
            }
            try
            {
                doc2.Save(daDestinationXML);
            }
            catch (Exception IOException)
            {
                // The error names the temp file, not the destination path that failed to save.
                Globals.Errors.IOError(Res.Strings.SaveFailed() + IOException.Message, tempFile);
            }
        }

        #endregion

        /// <summary>
        /// Builds one GPDetail per gamepad element, in document order; an element missing any
        /// listed attribute throws NullReferenceException.
        /// </summary>
        public List<GPDetail> GetGPDetails()
        {
            List<GPDetail> GPDetails = new List<GPDetail>();
            XmlNodeList nodes = doc.DocumentElement.ChildNodes;
            foreach (XmlNode gamepad in nodes)
            {
                // Contains matches by substring, so any element whose name includes the gamepad
                // element name is read as a gamepad.
                if (gamepad.Name.Contains(Res.Strings.GamepadElement()))//to read gamepad element
                {
                    GPDetail GPInformation = new GPDetail();
                    GPInformation.GPName = gamepad.Attributes.GetNamedItem(Res.Strings.GPNameAttribute()).Value;
                    // The icon is stored relative to the plugin folder and made absolute here;
                    // SaveXml turns it back into a relative path.
                    GPInformation.GPIcon = System.IO.Path.Combine(Globals.PluginsDirectory, gamepad.Attributes.GetNamedItem(Res.Strings.GPIconAttribute()).Value);
                    GPInformation.ModeName = gamepad.Attributes.GetNamedItem(Res.Strings.ModeNameAttribute()).Value;
                    GPInformation.ModeType = gamepad.Attributes.GetNamedItem(Res.Strings.ModeTypeAttribute()).Value;
                    // Convert.ToBoolean accepts only "True" or "False" (any case); other text
                    // throws FormatException.
                    GPInformation.FirstLoaded = Convert.ToBoolean(gamepad.Attributes.GetNamedItem(Res.Strings.FirstLoadedAttribute()).Value);
                    GPInformation.LinkedTo = gamepad.Attributes.GetNamedItem(Res.Strings.LinkedToAttribute()).Value;
                    GPInformation.GPVideo = gamepad.Attributes.GetNamedItem(Res.Strings.GPVideoAttribute()).Value;
                    GPInformation.DIP = gamepad.Attributes.GetNamedItem(Res.Strings.DIPAttribute()).Value;
                    GPInformation.EID = gamepad.Attributes.GetNamedItem(Res.Strings.EIDAttribute()).Value;
                    GPInformation.PluginVersion = gamepad.Attributes.GetNamedItem(Res.Strings.PluginVersionAttribute()).Value;
                    GPInformation.PluginDescription = gamepad.Attributes.GetNamedItem(Res.Strings.PluginDescriptionAttribute()).Value;
                    GPInformation.PluginSetup = gamepad.Attributes.GetNamedItem(Res.Strings.PluginSetupAttribute()).Value;
                    GPInformation.Ep1 = gamepad.Attributes.GetNamedItem(Res.Strings.Ep1Attribute()).Value;
                    GPInformation.Ep2 = gamepad.Attributes.GetNamedItem(Res.Strings.Ep2Attribute()).Value;
                    GPInformation.Ep3 = gamepad.Attributes.GetNamedItem(Res.Strings.Ep3Attribute()).Value;
                    GPInformation.Ep4 = gamepad.Attributes.GetNamedItem(Res.Strings.Ep4Attribute()).Value;
                    GPInformation.Ep5 = gamepad.Attributes.GetNamedItem(Res.Strings.Ep5Attribute()).Value;
                    GPDetails.Add(GPInformation);
                }
            }
            return GPDetails;
        }

        /// <summary>
        /// Builds ECommands with their actions; the attributes checked for null below are optional
        /// and keep the model's defaults when absent, all the rest are required.
        /// </summary>
        public List<ECommand> GetECommands()
        {
            List<ECommand> ECommandList =  new List<ECommand>();
            XmlNodeList nodes = doc.DocumentElement.ChildNodes;
            foreach (XmlNode command in nodes)
            {
                // Substring match; if the eCommand element name contains, or is contained in, the
                // gamepad element name, one element could be read by both methods.
                if (command.Name.Contains(Res.Strings.ECommandElement()))
                {
                    ECommand ECommand = new ECommand();
                    ECommand.SpknCmd = command.Attributes.GetNamedItem(Res.Strings.SpknCmdAttribute()).Value;
                    ECommand.Cat = command.Attributes.GetNamedItem(Res.Strings.CatAttribute()).Value;
                    ECommand.SimCmd = Convert.ToBoolean(command.Attributes.GetNamedItem(Res.Strings.SimCmdAttribute()).Value);
                    ECommand.Partof = command.Attributes.GetNamedItem(Res.Strings.PartofAttribute()).Value;
                    ECommand.HasSimCmds = Convert.ToBoolean(command.Attributes.GetNamedItem(Res.Strings.HasSimCmdsAttribute()).Value);
                    ECommand.HasRevCmd = Convert.ToBoolean(command.Attributes.GetNamedItem(Res.Strings.HasRevCmdAttribute()).Value);
                    ECommand.IsOppositeCmd = Convert.ToBoolean(command.Attributes.GetNamedItem(Res.Strings.IsOppositeCmdAttribute()).Value);
                    ECommand.RevCmd = command.Attributes.GetNamedItem(Res.Strings.RevCmdAttribute()).Value;
                    ECommand.RevMp3 = command.Attributes.GetNamedItem(Res.Strings.RevMp3Attribute()).Value;
                    ECommand.HasChangeMode = Convert.ToBoolean(command.Attributes.GetNamedItem(Res.Strings.HasChangeModeAttribute()).Value);
                    ECommand.ModeToChangeTo = command.Attributes.GetNamedItem(Res.Strings.ModeToChangeToAttribute()).Value;
                    ECommand.HasRevAction = Convert.ToBoolean(command.Attributes.GetNamedItem(Res.Strings.HasRevActionAttribute()).Value);
                    ECommand.Descrip = command.Attributes.GetNamedItem(Res.Strings.DescripAttribute()).Value;
                    ECommand.CritNotes = command.Attributes.GetNamedItem(Res.Strings.CritNotesAttribute()).Value;
                    // The attributes checked here are optional, so older files that lack them
                    // still load.
                    if (command.Attributes.GetNamedItem(Res.Strings.HasCBBAttribute()) != null)
                    {
                        ECommand.HasCBB = Convert.ToBoolean(command.Attributes.GetNamedItem(Res.Strings.HasCBBAttribute()).Value);
                    }
                    if (command.Attributes.GetNamedItem(Res.Strings.XBoxButtonAttribute()) != null)
                    {
                        ECommand.XBoxButton = command.Attributes.GetNamedItem(Res.Strings.XBoxButtonAttribute()).Value;
                    }
                    if (command.Attributes.GetNamedItem(Res.Strings.Joy1ButtonAttribute()) != null)
                    {
                        ECommand.Joy1Button = command.Attributes.GetNamedItem(Res.Strings.Joy1ButtonAttribute()).Value;
                    }
                    if (command.Attributes.GetNamedItem(Res.Strings.Joy2ButtonAttribute()) != null)
                    {
                        ECommand.Joy2Button = command.Attributes.GetNamedItem(Res.Strings.Joy2ButtonAttribute()).Value;
                    }
                    if (command.Attributes.GetNamedItem(Res.Strings.BtnTypeAttribute()) != null)
                    {
                        ECommand.BtnType = command.Attributes.GetNamedItem(Res.Strings.BtnTypeAttribute()).Value;
                    }
                    ECommand.ActionList = new ObservableCollection<ECommand.EAction>();
                    // Every child node is read as an action, so a comment or text node inside a
                    // command has null Attributes and throws.
                    foreach (XmlNode node in command.ChildNodes)
                    {
                        ECommand.EAction eAction = new ECommand.EAction();
                        eAction.EType = node.Attributes.GetNamedItem(Res.Strings.ETypeAttribute()).Value;
                        eAction.EValue = node.Attributes.GetNamedItem(Res.Strings.EValueAttribute()).Value;
                        // Hold and repeat must be whole numbers in Int32 range, or Convert throws.
                        eAction.EHold = Convert.ToInt32(node.Attributes.GetNamedItem(Res.Strings.EHoldAttribute()).Value);
                        eAction.ERepeat = Convert.ToInt32(node.Attributes.GetNamedItem(Res.Strings.ERepeatAttribute()).Value);
                        eAction.KeyLock = node.Attributes.GetNamedItem(Res.Strings.KeyLockAttribute()).Value;
                        eAction.Flag1 = node.Attributes.GetNamedItem(Res.Strings.Flag1Attribute()).Value;
                        eAction.Flag2 = node.Attributes.GetNamedItem(Res.Strings.Flag2Attribute()).Value;
                        ECommand.ActionList.Add(eAction);
                    }
                    ECommandList.Add(ECommand);
                }
            }
            return ECommandList;
        }
        //To save cscript
        public void SaveXml(ObservableCollection<GPDetail> GPDetails, ObservableCollection<ECommand> ECommands)
        {
            // Rewrites the whole file at the path of the last load, gamepads first and then
            // commands; readers rely on every attribute being present.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // The writer is created outside the try, so a bad path or locked file throws to the
            // caller instead of showing a message.
            XmlWriter writer = XmlWriter.Create(path, settings);
            try
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(Res.Strings.RootElement());//root element
                writer.WriteComment(Res.Strings.RootComment());
                //saving gamepad element
                foreach (GPDetail gamepad in GPDetails)
                {
                    string GPIconFileName = Path.GetFileName(gamepad.GPIcon);
                    string GPIconIndivTest = Path.Combine(gamepad.GPName, GPIconFileName);
                    writer.WriteStartElement(Res.Strings.GamepadElement());//start gamepad element
                    writer.WriteAttributeString(Res.Strings.GPNameAttribute(), gamepad.GPName);
                    writer.WriteAttributeString(Res.Strings.GPIconAttribute(), GPIconIndivTest); //icon path relative to the plugin folder
                    writer.WriteAttributeString(Res.Strings.ModeNameAttribute(), gamepad.ModeName);
                    writer.WriteAttributeString(Res.Strings.ModeTypeAttribute(), gamepad.ModeType);
                    // bool.ToString writes "True"/"False", which Convert.ToBoolean reads back on
                    // load.
                    writer.WriteAttributeString(Res.Strings.FirstLoadedAttribute(), gamepad.FirstLoaded.ToString());
                    writer.WriteAttributeString(Res.Strings.LinkedToAttribute(), gamepad.LinkedTo);
                    writer.WriteAttributeString(Res.Strings.GPVideoAttribute(), gamepad.GPVideo);
                    writer.WriteAttributeString(Res.Strings.DIPAttribute(), gamepad.DIP);
                    writer.WriteAttributeString(Res.Strings.EIDAttribute(), gamepad.EID);
                    writer.WriteAttributeString(Res.Strings.PluginVersionAttribute(), gamepad.PluginVersion);
                    writer.WriteAttributeString(Res.Strings.PluginDescriptionAttribute(), gamepad.PluginDescription);
                    writer.WriteAttributeString(Res.Strings.PluginSetupAttribute(), gamepad.PluginSetup);
                    writer.WriteAttributeString(Res.Strings.Ep1Attribute(), gamepad.Ep1);
                    writer.WriteAttributeString(Res.Strings.Ep2Attribute(), gamepad.Ep2);
                    writer.WriteAttributeString(Res.Strings.Ep3Attribute(), gamepad.Ep3);
                    writer.WriteAttributeString(Res.Strings.Ep4Attribute(), gamepad.Ep4);
                    writer.WriteAttributeString(Res.Strings.Ep5Attribute(), gamepad.Ep5);
                    writer.WriteEndElement();
                }
                //saving ecmds element
                foreach (ECommand command in ECommands)
                {
                    writer.WriteStartElement(Res.Strings.ECommandElement());
                    writer.WriteAttributeString(Res.Strings.SpknCmdAttribute(), command.SpknCmd);
                    writer.WriteAttributeString(Res.Strings.CatAttribute(), command.Cat);
                    writer.WriteAttributeString(Res.Strings.SimCmdAttribute(), command.SimCmd.ToString());
                    writer.WriteAttributeString(Res.Strings.PartofAttribute(), command.Partof);
                    writer.WriteAttributeString(Res.Strings.HasSimCmdsAttribute(), command.HasSimCmds.ToString());
                    writer.WriteAttributeString(Res.Strings.HasRevCmdAttribute(), command.HasRevCmd.ToString());
                    writer.WriteAttributeString(Res.Strings.IsOppositeCmdAttribute(), command.IsOppositeCmd.ToString());
                    writer.WriteAttributeString(Res.Strings.RevCmdAttribute(), command.RevCmd);
                    writer.WriteAttributeString(Res.Strings.RevMp3Attribute(), command.RevMp3);
                    writer.WriteAttributeString(Res.Strings.HasChangeModeAttribute(), command.HasChangeMode.ToString());
                    writer.WriteAttributeString(Res.Strings.ModeToChangeToAttribute(), command.ModeToChangeTo);
                    writer.WriteAttributeString(Res.Strings.HasRevActionAttribute(), command.HasRevAction.ToString());
                    writer.WriteAttributeString(Res.Strings.DescripAttribute(), command.Descrip);
                    writer.WriteAttributeString(Res.Strings.CritNotesAttribute(), command.CritNotes);
                    // Written every time, so a file saved here always carries the optional
                    // attributes.
                    writer.WriteAttributeString(Res.Strings.HasCBBAttribute(), command.HasCBB.ToString());
                    writer.WriteAttributeString(Res.Strings.XBoxButtonAttribute(), command.XBoxButton);
                    writer.WriteAttributeString(Res.Strings.Joy1ButtonAttribute(), command.Joy1Button);
                    writer.WriteAttributeString(Res.Strings.Joy2ButtonAttribute(), command.Joy2Button);
                    writer.WriteAttributeString(Res.Strings.BtnTypeAttribute(), command.BtnType);
                    //eActions within commands element
                    foreach (ECommand.EAction action in command.ActionList)
                    {
                        writer.WriteStartElement(Res.Strings.EActionElement());
                        writer.WriteAttributeString(Res.Strings.ETypeAttribute(), action.EType);
                        writer.WriteAttributeString(Res.Strings.EValueAttribute(), action.EValue);
                        writer.WriteAttributeString(Res.Strings.EHoldAttribute(), Convert.ToString(action.EHold));
                        writer.WriteAttributeString(Res.Strings.ERepeatAttribute(), Convert.ToString(action.ERepeat));
                        writer.WriteAttributeString(Res.Strings.KeyLockAttribute(), action.KeyLock);
                        writer.WriteAttributeString(Res.Strings.Flag1Attribute(), action.Flag1);
                        writer.WriteAttributeString(Res.Strings.Flag2Attribute(), action.Flag2);
                        writer.WriteEndElement();
                    }
                    // WriteFullEndElement gives an explicit closing tag even when a command has no
                    // actions.
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();//end root element
                writer.WriteEndDocument();
                writer.Flush();
                // Close runs only on success; after an exception the writer stays open and the
                // file may stay locked.
                writer.Close();
            }
            catch (IOException e)
            {
                Globals.Errors.IOError(e.Message, path);
            }
            catch (UnauthorizedAccessException e)
            {
                Globals.Errors.AccessError(e.Message, path);
            }
        }

        /// <summary>
        /// Writes commands alone under a separate root in the same attribute layout, the format
        /// CopyToOtherCmdSet later reads from the temp folder.
        /// </summary>
        public void SaveTempXml(List<ECommand> ECommands, string daPath)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Created outside the try, so a failure to open daPath throws to the caller.
            XmlWriter writer = XmlWriter.Create(daPath, settings);
            try
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(Res.Strings.TempRootElement());
                foreach (ECommand command in ECommands)
                {
                    writer.WriteStartElement(Res.Strings.ECommandElement());
                    writer.WriteAttributeString(Res.Strings.SpknCmdAttribute(), command.SpknCmd);
                    writer.WriteAttributeString(Res.Strings.CatAttribute(), command.Cat);
                    writer.WriteAttributeString(Res.Strings.SimCmdAttribute(), command.SimCmd.ToString());
                    writer.WriteAttributeString(Res.Strings.PartofAttribute(), command.Partof);
                    writer.WriteAttributeString(Res.Strings.HasSimCmdsAttribute(), command.HasSimCmds.ToString());
                    writer.WriteAttributeString(Res.Strings.HasRevCmdAttribute(), command.HasRevCmd.ToString());
                    writer.WriteAttributeString(Res.Strings.IsOppositeCmdAttribute(), command.IsOppositeCmd.ToString());
                    writer.WriteAttributeString(Res.Strings.RevCmdAttribute(), command.RevCmd);
                    writer.WriteAttributeString(Res.Strings.RevMp3Attribute(), command.RevMp3);
                    writer.WriteAttributeString(Res.Strings.HasChangeModeAttribute(), command.HasChangeMode.ToString());
                    writer.WriteAttributeString(Res.Strings.ModeToChangeToAttribute(), command.ModeToChangeTo);
                    writer.WriteAttributeString(Res.Strings.HasRevActionAttribute(), command.HasRevAction.ToString());
                    writer.WriteAttributeString(Res.Strings.DescripAttribute(), command.Descrip);
                    writer.WriteAttributeString(Res.Strings.CritNotesAttribute(), command.CritNotes);
                    writer.WriteAttributeString(Res.Strings.HasCBBAttribute(), command.HasCBB.ToString());
                    writer.WriteAttributeString(Res.Strings.XBoxButtonAttribute(), command.XBoxButton);
                    writer.WriteAttributeString(Res.Strings.Joy1ButtonAttribute(), command.Joy1Button);
                    writer.WriteAttributeString(Res.Strings.Joy2ButtonAttribute(), command.Joy2Button);
                    writer.WriteAttributeString(Res.Strings.BtnTypeAttribute(), command.BtnType);
                    //eActions within commands element
                    foreach (ECommand.EAction action in command.ActionList)
                    {
                        writer.WriteStartElement(Res.Strings.EActionElement());
                        writer.WriteAttributeString(Res.Strings.ETypeAttribute(), action.EType);
                        writer.WriteAttributeString(Res.Strings.EValueAttribute(), action.EValue);
                        writer.WriteAttributeString(Res.Strings.EHoldAttribute(), Convert.ToString(action.EHold));
                        writer.WriteAttributeString(Res.Strings.ERepeatAttribute(), Convert.ToString(action.ERepeat));
                        writer.WriteAttributeString(Res.Strings.KeyLockAttribute(), action.KeyLock);
                        writer.WriteAttributeString(Res.Strings.Flag1Attribute(), action.Flag1);
                        writer.WriteAttributeString(Res.Strings.Flag2Attribute(), action.Flag2);
                        writer.WriteEndElement();
                    }
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();//end root element
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }
            catch (IOException e)
            {
                // Only IOException is reported here; UnauthorizedAccessException reaches the
                // caller.
                Globals.Errors.IOError(e.Message, daPath);
            }
        }

        #region Function for making new mode

        /// <summary>
        /// Writes a new mode file holding a single gamepad element and no commands.
        /// </summary>
        public void SaveNewModeXml(GPDetail GPDetails, string daxmlPath)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            XmlWriter writer = XmlWriter.Create(daxmlPath, settings);

            string GPIconFileName = Path.GetFileName(GPDetails.GPIcon);
            string GPIconIndivTest = Path.Combine(GPDetails.GPName, GPIconFileName);
            try
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(Res.Strings.RootElement());//root element
                writer.WriteComment(Res.Strings.RootComment());
                //saving gamepad element
                writer.WriteStartElement(Res.Strings.GamepadElement());//start gamepad element
                writer.WriteAttributeString(Res.Strings.GPNameAttribute(), GPDetails.GPName);
                writer.WriteAttributeString(Res.Strings.GPIconAttribute(), GPIconIndivTest); //icon path relative to the plugin folder
                writer.WriteAttributeString(Res.Strings.ModeNameAttribute(), GPDetails.ModeName);
                writer.WriteAttributeString(Res.Strings.ModeTypeAttribute(), GPDetails.ModeType);
                writer.WriteAttributeString(Res.Strings.FirstLoadedAttribute(), GPDetails.FirstLoaded.ToString());
                writer.WriteAttributeString(Res.Strings.LinkedToAttribute(), GPDetails.LinkedTo);
                writer.WriteAttributeString(Res.Strings.GPVideoAttribute(), GPDetails.GPVideo);
                writer.WriteAttributeString(Res.Strings.DIPAttribute(), GPDetails.DIP);
                writer.WriteAttributeString(Res.Strings.EIDAttribute(), GPDetails.EID);
                writer.WriteAttributeString(Res.Strings.PluginVersionAttribute(), GPDetails.PluginVersion);
                writer.WriteAttributeString(Res.Strings.PluginDescriptionAttribute(), GPDetails.PluginDescription);
                writer.WriteAttributeString(Res.Strings.PluginSetupAttribute(), GPDetails.PluginSetup);
                writer.WriteAttributeString(Res.Strings.Ep1Attribute(), GPDetails.Ep1);
                writer.WriteAttributeString(Res.Strings.Ep2Attribute(), GPDetails.Ep2);
                writer.WriteAttributeString(Res.Strings.Ep3Attribute(), GPDetails.Ep3);
                writer.WriteAttributeString(Res.Strings.Ep4Attribute(), GPDetails.Ep4);
                writer.WriteAttributeString(Res.Strings.Ep5Attribute(), GPDetails.Ep5);
                // Closes the gamepad element; the next call closes the root.
                writer.WriteEndElement();
                writer.WriteFullEndElement();//end root element
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }
            catch (IOException e)
            {
                Globals.Errors.IOError(e.Message, daxmlPath);
            }
            catch (UnauthorizedAccessException e)
            {
                Globals.Errors.AccessError(e.Message, daxmlPath);
            }
        }

        /// <summary>
        /// Set the eCommands to transfer to launcher
        /// </summary>
        public void SetETransfertoLauncher()
        {
            string iconpath = Path.Combine(Res.Strings.TransferName(), Res.Strings.TransferIcon());
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Overwrites the transfer file on every call and is created outside the try.
            XmlWriter writer = XmlWriter.Create(Utility.Paths.TransferCmd(), settings);

            try
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(Res.Strings.RootElement());
                writer.WriteComment(Res.Strings.RootComment());
                //single mode
                writer.WriteStartElement(Res.Strings.GamepadElement());
                writer.WriteAttributeString(Res.Strings.GPNameAttribute(), Res.Strings.TransferName());
                writer.WriteAttributeString(Res.Strings.GPIconAttribute(), iconpath);
                writer.WriteAttributeString(Res.Strings.ModeNameAttribute(), Res.Strings.TransferModeName());
                writer.WriteAttributeString(Res.Strings.ModeTypeAttribute(), Res.Strings.TransferModeType());
                writer.WriteAttributeString(Res.Strings.FirstLoadedAttribute(), Res.Strings.TransferFirstLoaded());
                writer.WriteAttributeString(Res.Strings.LinkedToAttribute(), Res.Strings.EmptyValue());
                writer.WriteAttributeString(Res.Strings.GPVideoAttribute(), Res.Strings.EmptyValue());
                writer.WriteAttributeString(Res.Strings.DIPAttribute(), Res.Strings.EmptyValue());
                writer.WriteAttributeString(Res.Strings.EIDAttribute(), Res.Strings.EmptyValue());
                writer.WriteAttributeString(Res.Strings.PluginVersionAttribute(), Res.Strings.TransferVersion());
                writer.WriteAttributeString(Res.Strings.PluginDescriptionAttribute(), Res.Strings.TransferDescription());
                writer.WriteAttributeString(Res.Strings.PluginSetupAttribute(), Res.Strings.TransferSetup());
                writer.WriteAttributeString(Res.Strings.Ep1Attribute(), Res.Strings.EmptyValue());
                writer.WriteAttributeString(Res.Strings.Ep2Attribute(), Res.Strings.EmptyValue());
                writer.WriteAttributeString(Res.Strings.Ep3Attribute(), Res.Strings.EmptyValue());
                writer.WriteAttributeString(Res.Strings.Ep4Attribute(), Res.Strings.EmptyValue());
                writer.WriteAttributeString(Res.Strings.Ep5Attribute(), Res.Strings.EmptyValue());
                // Closes only the gamepad element; WriteEndDocument closes the open root.
                writer.WriteFullEndElement();

                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }
            catch (IOException e)
            {
                Globals.Errors.IOError(e.Message, Utility.Paths.TransferCmd());
            }
            catch (UnauthorizedAccessException e)
            {
                Globals.Errors.AccessError(e.Message, Utility.Paths.TransferCmd());
            }
        }


        #endregion
    }
}
