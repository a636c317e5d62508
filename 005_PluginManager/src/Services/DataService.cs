/*
 * Loads a plugin XML file into a shared static XmlDocument and turns its GPDetails entries into
 * GPDetail objects. It also writes single-entry XML files for a new mode and for the launcher.
 * LoadDaXML must run before GetGPDetails; until then, or after a failed load, GetGPDetails returns
 * an empty list. The path and the document are static, so every DataService instance sees the last
 * file loaded by any of them. IOException and UnauthorizedAccessException raised inside LoadDaXML
 * and inside SaveNewModeXml's writing block go to AppData.ErrorLogger, and other exceptions reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Xml;
using PluginManager.Models;
using SimpleWPF.Dialog;

namespace PluginManager.Services
{
    public class DataService
    {
        private static string daFilePah;
        public static XmlDocument doc;

        /// <summary>
        /// doc is replaced before Load, so a failed load leaves an empty document with no
        /// DocumentElement instead of the previous file. Malformed XML raises XmlException, which
        /// is not caught here.
        /// </summary>
        public void LoadDaXML(string daName)
        {
            try
            {
                daFilePah = daName;
                doc = new XmlDocument();
                doc.Load(daFilePah);
            }
            catch (IOException ex)
            {
                NonStaticData.AppData.ErrorLogger.IOError(ex.Message, daFilePah);
            }
            catch (UnauthorizedAccessException ex1)
            {
                NonStaticData.AppData.ErrorLogger.AccessError(ex1.Message, daFilePah);
            }
        }

        /// <summary>
        /// Builds one GPDetail for each child of the root whose name contains "GPDetails". Every
        /// attribute read below must exist on such an element, or GetNamedItem returns null and the
        /// read throws.
        /// </summary>
        public List<GPDetail> GetGPDetails()
        {
            var gpDetails = new List<GPDetail>();
            // A substring match, so an element named "MyGPDetails" is also taken as a plugin entry.
            string elementName = "GPDetails";
            if (doc?.DocumentElement == null)
            {
                return gpDetails;
            }
            XmlNodeList list = doc.DocumentElement.ChildNodes;
            foreach (XmlNode xn in list)
            {
                // Comment and text nodes have names such as #comment, so they never match.
                if (xn.Name.Contains(elementName))
                {
                    var gp = new GPDetail();

                    gp.GPName = xn.Attributes.GetNamedItem("GPName").Value;
                    // Example: with daPath C:\App and GPIcon Foo\icon.png this yields
                    // C:\App\Foo\icon.png. A rooted GPIcon is returned unchanged by Path.Combine.
                    gp.GPIcon = Path.Combine(NonStaticData.AppData.daPath, xn.Attributes.GetNamedItem("GPIcon").Value);
                    gp.ModeName = xn.Attributes.GetNamedItem("ModeName").Value;
                    gp.ModeType = xn.Attributes.GetNamedItem("ModeType").Value;
                    // Convert.ToBoolean accepts true or false in any letter case and throws
                    // FormatException on anything else.
                    gp.FirstLoaded = Convert.ToBoolean(xn.Attributes.GetNamedItem("FirstLoaded").Value);
                    gp.LinkedTo = xn.Attributes.GetNamedItem("LinkedTo").Value;
                    gp.GPVideo = xn.Attributes.GetNamedItem("GPVideo").Value;
                    gp.DIP = xn.Attributes.GetNamedItem("DIP").Value;
                    gp.EID = xn.Attributes.GetNamedItem("EID").Value;
                    gp.PluginVersion = xn.Attributes.GetNamedItem("PluginVersion").Value;
                    gp.PluginDescription = xn.Attributes.GetNamedItem("PluginDescription").Value;
                    gp.PluginSetup = xn.Attributes.GetNamedItem("PluginSetup").Value;
                    gp.Ep1 = xn.Attributes.GetNamedItem("Ep1").Value;
                    gp.Ep2 = xn.Attributes.GetNamedItem("Ep2").Value;
                    gp.Ep3 = xn.Attributes.GetNamedItem("Ep3").Value;
                    gp.Ep4 = xn.Attributes.GetNamedItem("Ep4").Value;
                    gp.Ep5 = xn.Attributes.GetNamedItem("Ep5").Value;

                    gpDetails.Add(gp);
                }
            }
            return gpDetails;
        }

        /// <summary>
        /// Overwrites daxmlPath with a DalteviaXmlFile root that holds exactly one GPDetails entry
        /// built from GPDetails, the form the main program and the designer read.
        /// </summary>
        public void SaveNewModeXml(GPDetail GPDetails, string daxmlPath)
        {
            var settings = new XmlWriterSettings();
            settings.Indent = true;
            // The file is opened before the try, so an error creating it reaches the caller
            // instead of ErrorLogger. An existing file at this path is overwritten.
            XmlWriter xmlWriter = XmlWriter.Create(daxmlPath, settings);
            string daFilename = Path.GetFileName(GPDetails.GPIcon);
            // Example: GPIcon C:\Pics\foo.png with GPName Foo is stored as Foo\foo.png, which
            // GetGPDetails later prefixes with daPath.
            string daGPIcon = Path.Combine(GPDetails.GPName, daFilename);

            try
            {
                {
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("DalteviaXmlFile");
                    xmlWriter.WriteComment("GamePlugin list");
                    xmlWriter.WriteStartElement("GPDetails");
                    xmlWriter.WriteAttributeString("GPName", GPDetails.GPName);
                    xmlWriter.WriteAttributeString("GPIcon", daGPIcon);
                    xmlWriter.WriteAttributeString("ModeName", GPDetails.ModeName);
                    xmlWriter.WriteAttributeString("ModeType", GPDetails.ModeType);
                    xmlWriter.WriteAttributeString("FirstLoaded", GPDetails.FirstLoaded.ToString());
                    xmlWriter.WriteAttributeString("LinkedTo", GPDetails.LinkedTo);
                    xmlWriter.WriteAttributeString("GPVideo", GPDetails.GPVideo);
                    xmlWriter.WriteAttributeString("DIP", GPDetails.DIP);
                    xmlWriter.WriteAttributeString("EID", GPDetails.EID);
                    xmlWriter.WriteAttributeString("PluginVersion", GPDetails.PluginVersion);
                    xmlWriter.WriteAttributeString("PluginDescription", GPDetails.PluginDescription);
                    xmlWriter.WriteAttributeString("PluginSetup", GPDetails.PluginSetup);
                    xmlWriter.WriteAttributeString("Ep1", GPDetails.Ep1);
                    xmlWriter.WriteAttributeString("Ep2", GPDetails.Ep2);
                    xmlWriter.WriteAttributeString("Ep3", GPDetails.Ep3);
                    xmlWriter.WriteAttributeString("Ep4", GPDetails.Ep4);
                    xmlWriter.WriteAttributeString("Ep5", GPDetails.Ep5);
                    xmlWriter.WriteEndElement();

                    // Closes the DalteviaXmlFile root after its single GPDetails element.
                    xmlWriter.WriteFullEndElement();
                    xmlWriter.WriteEndDocument();
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
            }
            catch (IOException ex)
            {
                NonStaticData.AppData.ErrorLogger.IOError(ex.Message, daxmlPath);
            }
            catch (UnauthorizedAccessException ex1)
            {
                NonStaticData.AppData.ErrorLogger.AccessError(ex1.Message, daxmlPath);
            }
        }

        /// <summary>
        /// Overwrites the launcher XML with one fixed GamePlugin entry carrying the same seventeen
        /// attributes as a GPDetails element. Its root and element names differ, and GamePlugin
        /// does not contain GPDetails, so GetGPDetails would find no entries in this file. Nothing
        /// here catches exceptions.
        /// </summary>
        public void SetETransfertoLauncher()
        {
            var daFolder = "ETransfer";
            var daIconFile = "ETransfer.png";
            // Yields the relative path ETransfer\ETransfer.png, which GetGPDetails-style readers
            // would prefix with a base folder.
            var daPathToFolder = Path.Combine(daFolder, daIconFile);
            var settings = new XmlWriterSettings();
            settings.Indent = true;
            XmlWriter xmlWriter = XmlWriter.Create(NonStaticData.LauncherPaths.LauncherXML(), settings);
            {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("GamePlugins");
                xmlWriter.WriteComment("GamePlugin list");
                xmlWriter.WriteStartElement("GamePlugin");
                xmlWriter.WriteAttributeString("GPName", daFolder);
                xmlWriter.WriteAttributeString("GPIcon", daPathToFolder);
                xmlWriter.WriteAttributeString("ModeName", daFolder + "Mod");
                xmlWriter.WriteAttributeString("ModeType", "TBD");
                xmlWriter.WriteAttributeString("FirstLoaded", "false");
                xmlWriter.WriteAttributeString("LinkedTo", "None");
                xmlWriter.WriteAttributeString("GPVideo", "None");
                xmlWriter.WriteAttributeString("DIP", "None");
                xmlWriter.WriteAttributeString("EID", "None");
                xmlWriter.WriteAttributeString("PluginVersion", "0.1.0");
                xmlWriter.WriteAttributeString("PluginDescription", "Eden transfer process");
                xmlWriter.WriteAttributeString("PluginSetup", "Import Plugin, Encrypt xor with 则晪");
                xmlWriter.WriteAttributeString("Ep1", "None");
                xmlWriter.WriteAttributeString("Ep2", "None");
                xmlWriter.WriteAttributeString("Ep3", "None");
                xmlWriter.WriteAttributeString("Ep4", "None");
                xmlWriter.WriteAttributeString("Ep5", "None");
                xmlWriter.WriteEndElement();

                xmlWriter.WriteFullEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
                xmlWriter.Close();
            }
        }
    }
}
