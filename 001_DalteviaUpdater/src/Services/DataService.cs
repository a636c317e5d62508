using DalteviaUpdater.ECORE;
using DalteviaUpdater.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System;
using DalteviaUpdater.Properties;

namespace DalteviaUpdater.Services
{
    public class DataService
    {
        private static string xmlPath;

        public static XmlDocument doc;
        public static XmlDocument doc2;

        public void LoadDaXML(string daName)
        {
            try
            {
                xmlPath = daName;
                doc = new XmlDocument();
                doc.Load(xmlPath);
            }
            catch (IOException io)
            {
                DasCore.SetError.IOError(io.Message, xmlPath);
            }
        }
        public void NulldaXML()
        {
            doc = null;
        }


        #region GetGPDetails
        public List<GPDetail> GetGPDetails()
        {
            List<GPDetail> daGPDetails = new List<GPDetail>();

            XmlNodeList gpdetailList = doc.DocumentElement.ChildNodes;
            foreach (XmlNode n in gpdetailList)
            {
                if (n.Name.Contains("GamePluginDetails"))
                {
                    GPDetail gp = new GPDetail();
                    gp.GPName = n.Attributes.GetNamedItem("GPName").Value;
                    gp.GPIcon = Path.Combine(DasCore.daGamePluginFolderDir, n.Attributes.GetNamedItem("GPIcon").Value);
                    gp.ModeName = n.Attributes.GetNamedItem("ModeName").Value;
                    gp.ModeType = n.Attributes.GetNamedItem("ModeType").Value;
                    gp.FirstLoaded = Convert.ToBoolean(n.Attributes.GetNamedItem("FirstLoaded").Value);
                    gp.LinkedTo = n.Attributes.GetNamedItem("LinkedTo").Value;
                    gp.GPVideo = n.Attributes.GetNamedItem("GPVideo").Value;
                    gp.DIP = n.Attributes.GetNamedItem("DIP").Value;
                    gp.EID = n.Attributes.GetNamedItem("EID").Value;
                    gp.PluginVersion = n.Attributes.GetNamedItem("PluginVersion").Value;
                    gp.PluginDescription = n.Attributes.GetNamedItem("PluginDescription").Value;
                    gp.PluginSetup = n.Attributes.GetNamedItem("PluginSetup").Value;
                    gp.Ep1 = n.Attributes.GetNamedItem("Ep1").Value;
                    gp.Ep2 = n.Attributes.GetNamedItem("Ep2").Value;
                    gp.Ep3 = n.Attributes.GetNamedItem("Ep3").Value;
                    gp.Ep4 = n.Attributes.GetNamedItem("Ep4").Value;
                    gp.Ep5 = n.Attributes.GetNamedItem("Ep5").Value;
                    

                    daGPDetails.Add(gp);
                }
            }

            return daGPDetails;
        }
        #endregion

        public List<ECommand> GetECommands()
        {
            List<ECommand> allCmds = new List<ECommand>();

            XmlNodeList commandList = doc.DocumentElement.ChildNodes;
            foreach (XmlNode n in commandList)
            {
                if (n.Name.Contains("Command"))
                {
                    ECommand eCmd = new ECommand();

                    eCmd.SpknCmd = n.Attributes.GetNamedItem("SpknCmd").Value;
                    eCmd.Cat = n.Attributes.GetNamedItem("Cat").Value;
                    eCmd.SimCmd = Convert.ToBoolean(n.Attributes.GetNamedItem("SimCmd").Value);
                    eCmd.Partof = n.Attributes.GetNamedItem("Partof").Value;
                    eCmd.HasSimCmds = Convert.ToBoolean(n.Attributes.GetNamedItem("HasSimCmds").Value);
                    eCmd.HasRevCmd = Convert.ToBoolean(n.Attributes.GetNamedItem("HasRevCmd").Value);
                    eCmd.IsOppositeCmd = Convert.ToBoolean(n.Attributes.GetNamedItem("IsOppositeCmd").Value);
                    eCmd.RevCmd = n.Attributes.GetNamedItem("RevCmd").Value;
                    eCmd.RevMp3 = n.Attributes.GetNamedItem("RevMp3").Value;
                    eCmd.HasChangeMode = Convert.ToBoolean(n.Attributes.GetNamedItem("HasChangeMode").Value);
                    eCmd.ModeToChangeTo = n.Attributes.GetNamedItem("ModeToChangeTo").Value;
                    eCmd.HasRevAction = Convert.ToBoolean(n.Attributes.GetNamedItem("HasRevAction").Value);
                    eCmd.Descrip = n.Attributes.GetNamedItem("Descrip").Value;
                    eCmd.CritNotes = n.Attributes.GetNamedItem("CritNotes").Value;

                    if (n.Attributes.GetNamedItem("HasCBB") != null)
                    {
                        eCmd.HasCBB = Convert.ToBoolean(n.Attributes.GetNamedItem("HasCBB").Value);
                    }
                    
                    if (n.Attributes.GetNamedItem("XBoxButton") != null)
                    {
                        eCmd.XBoxButton = n.Attributes.GetNamedItem("XBoxButton").Value;
                        
                    }
                    if (n.Attributes.GetNamedItem("Joy1Button") != null)
                    {
                        eCmd.Joy1Button = n.Attributes.GetNamedItem("Joy1Button").Value;

                    }
                    if (n.Attributes.GetNamedItem("Joy2Button") != null)
                    {
                        eCmd.Joy2Button = n.Attributes.GetNamedItem("Joy2Button").Value;

                    }
                    if (n.Attributes.GetNamedItem("BtnType") != null)
                    {
                        eCmd.BtnType = n.Attributes.GetNamedItem("BtnType").Value;

                    }

                    eCmd.ActionList = new ObservableCollection<ECommand.EAction>();

                    foreach (XmlNode subnode in n.ChildNodes)
                    {
                        ECommand.EAction ea = new ECommand.EAction();

                        ea.EType = subnode.Attributes.GetNamedItem("EType").Value;
                        ea.EValue = subnode.Attributes.GetNamedItem("EValue").Value;
                        ea.EHold = Convert.ToInt32(subnode.Attributes.GetNamedItem("EHold").Value);
                        ea.ERepeat = Convert.ToInt32(subnode.Attributes.GetNamedItem("ERepeat").Value);
                        ea.KeyLock = subnode.Attributes.GetNamedItem("KeyLock").Value;
                        ea.Flag1 = subnode.Attributes.GetNamedItem("Flag1").Value;
                        ea.Flag2 = subnode.Attributes.GetNamedItem("Flag2").Value;
                        
                        eCmd.ActionList.Add(ea);
                    }
                    allCmds.Add(eCmd);
                }
            }

            return allCmds;
        }


        public void SaveXml(ObservableCollection<GPDetail> GPDetails, ObservableCollection<ECommand> ECommands)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            XmlWriter writer = XmlWriter.Create(xmlPath, settings);


            try
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("EAGP");
                writer.WriteComment("STOP! STOP! STOP! Do not edit.  This is a critical file used by the Program Daltevia-The Ultimate Voice Assistant. ANY EDITS WILL RESULT IN DATA LOSS.");

                //Saves the details
                foreach (GPDetail aggp in GPDetails)
                {
                    string onlyIconName = Path.GetFileName(aggp.GPIcon);
                    string daIcon = Path.Combine(aggp.GPName, onlyIconName);

                    writer.WriteStartElement("GamePluginDetails");
                    writer.WriteAttributeString("GPName", aggp.GPName);
                    writer.WriteAttributeString("GPIcon", daIcon);
                    writer.WriteAttributeString("ModeName", aggp.ModeName);
                    writer.WriteAttributeString("ModeType", aggp.ModeType);
                    writer.WriteAttributeString("FirstLoaded", aggp.FirstLoaded.ToString());
                    writer.WriteAttributeString("LinkedTo", aggp.LinkedTo);
                    writer.WriteAttributeString("GPVideo", aggp.GPVideo);
                    writer.WriteAttributeString("DIP", aggp.DIP);
                    writer.WriteAttributeString("EID", aggp.EID);
                    writer.WriteAttributeString("PluginVersion", aggp.PluginVersion);
                    writer.WriteAttributeString("PluginDescription", aggp.PluginDescription);
                    writer.WriteAttributeString("PluginSetup", aggp.PluginSetup);
                    writer.WriteAttributeString("Ep1", aggp.Ep1);
                    writer.WriteAttributeString("Ep2", aggp.Ep2);
                    writer.WriteAttributeString("Ep3", aggp.Ep3);
                    writer.WriteAttributeString("Ep4", aggp.Ep4);
                    writer.WriteAttributeString("Ep5", aggp.Ep5);
                    writer.WriteEndElement();
                }


                foreach (ECommand eC in ECommands)
                {
                    writer.WriteStartElement("Command");
                    writer.WriteAttributeString("SpknCmd", eC.SpknCmd);
                    writer.WriteAttributeString("Cat", eC.Cat);
                    writer.WriteAttributeString("SimCmd", eC.SimCmd.ToString());
                    writer.WriteAttributeString("Partof", eC.Partof);
                    writer.WriteAttributeString("HasSimCmds", eC.HasSimCmds.ToString());
                    writer.WriteAttributeString("HasRevCmd", eC.HasRevCmd.ToString());
                    writer.WriteAttributeString("IsOppositeCmd", eC.IsOppositeCmd.ToString());
                    writer.WriteAttributeString("RevCmd", eC.RevCmd);
                    writer.WriteAttributeString("RevMp3", eC.RevMp3);
                    writer.WriteAttributeString("HasChangeMode", eC.HasChangeMode.ToString());
                    writer.WriteAttributeString("ModeToChangeTo", eC.ModeToChangeTo);
                    writer.WriteAttributeString("HasRevAction", eC.HasRevAction.ToString());
                    writer.WriteAttributeString("Descrip", eC.Descrip);

                    writer.WriteAttributeString("CritNotes", eC.CritNotes);
                    writer.WriteAttributeString("HasCBB", eC.HasCBB.ToString());

                    writer.WriteAttributeString("XBoxButton", eC.XBoxButton);
                    writer.WriteAttributeString("Joy1Button", eC.Joy1Button);
                    writer.WriteAttributeString("Joy2Button", eC.Joy2Button);
                    writer.WriteAttributeString("BtnType", eC.BtnType);


                    //Saves ActionDetail
                    foreach (ECommand.EAction ea in eC.ActionList)
                    {
                        writer.WriteStartElement("Action");
                        writer.WriteAttributeString("EType", ea.EType);
                        writer.WriteAttributeString("EValue", ea.EValue);
                        writer.WriteAttributeString("EHold", Convert.ToString(ea.EHold));
                        writer.WriteAttributeString("ERepeat", Convert.ToString(ea.ERepeat));

                        writer.WriteAttributeString("KeyLock", ea.KeyLock);
                        writer.WriteAttributeString("Flag1", ea.Flag1);
                        writer.WriteAttributeString("Flag2", ea.Flag2);


                        writer.WriteEndElement();
                    }

                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }
            catch (IOException io)
            {
                DasCore.SetError.IOError(io.Message, xmlPath);
            }
            catch (UnauthorizedAccessException ua)
            {
                DasCore.SetError.AccessError(ua.Message, xmlPath);
            }
        }
    }
}
