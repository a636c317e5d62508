/*
 * Reads and writes an XML file whose root element holds GPDetails and ECommand entries stored as
 * attributes. LoadDaXML parses the file into the static doc, which GetGPDetails and GetECommands
 * then scan. Loading must therefore come first, and all instances share one loaded document. The
 * two getters map each matching root child onto a model object, converting boolean and integer
 * attributes as they go. SaveNewModeXml writes a fresh file containing a single GPDetails element,
 * in the attribute layout GetGPDetails reads back.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TorvoTra.Models;

namespace TorvoTra.Services
{
	public class DataService
	{
		//DaXML File details...
		static string DaXMLFile;
		/// <summary>
		/// Static, so a load through any instance replaces the document seen by every instance.
		/// </summary>
		public static XmlDocument doc;

		//We will load the daxml file...
		public void LoadDaXML(string daName)
		{
			// doc is replaced before Load, so after a caught IO or access error it is an empty
			// document with no root element; other exceptions, such as XmlException for malformed
			// content, are not caught here.
			try
			{
				DaXMLFile = daName;
				doc = new XmlDocument();
				doc.Load(DaXMLFile);
			}
			catch (IOException ex)
			{
				GlobalVars.ErrorHandler.IOError(ex.Message, DaXMLFile);
			}
			catch (UnauthorizedAccessException ex)
			{
				GlobalVars.ErrorHandler.AccessError(ex.Message, DaXMLFile);
			}
		}
		//We will read the daXml data...
		public List<GPDetail> GetGPDetails()
		{
			List<GPDetail> gpList = new List<GPDetail>();

			XmlNodeList children = doc.DocumentElement.ChildNodes;
			foreach (XmlNode child in children)
			{
				// Contains matches a substring, so an element named "GPDetailsOld" would be read
				// as well.
				if (child.Name.Contains("GPDetails"))
				{
					GPDetail gpd = new GPDetail();
					gpd.GPName = child.Attributes.GetNamedItem("GPName").Value;
					// The stored icon path is relative and is resolved against
					// GlobalVars.WorkingPath; SaveNewModeXml writes it in that relative form.
					gpd.GPIcon = Path.Combine(GlobalVars.WorkingPath, child.Attributes.GetNamedItem("GPIcon").Value);
					gpd.ModeName = child.Attributes.GetNamedItem("ModeName").Value;
					gpd.ModeType = child.Attributes.GetNamedItem("ModeType").Value;
					// Convert.ToBoolean accepts "True" or "False" in any letter case, the form
					// bool.ToString writes on save.
					gpd.FirstLoaded = Convert.ToBoolean(child.Attributes.GetNamedItem("FirstLoaded").Value);
					gpd.LinkedTo = child.Attributes.GetNamedItem("LinkedTo").Value;
					gpd.GPVideo = child.Attributes.GetNamedItem("GPVideo").Value;
					gpd.DIP = child.Attributes.GetNamedItem("DIP").Value;
					gpd.EID = child.Attributes.GetNamedItem("EID").Value;
					gpd.PluginVersion = child.Attributes.GetNamedItem("PluginVersion").Value;
					gpd.PluginDescription = child.Attributes.GetNamedItem("PluginDescription").Value;
					gpd.PluginSetup = child.Attributes.GetNamedItem("PluginSetup").Value;
					gpd.Ep1 = child.Attributes.GetNamedItem("Ep1").Value;
					gpd.Ep2 = child.Attributes.GetNamedItem("Ep2").Value;
					gpd.Ep3 = child.Attributes.GetNamedItem("Ep3").Value;
					gpd.Ep4 = child.Attributes.GetNamedItem("Ep4").Value;
					gpd.Ep5 = child.Attributes.GetNamedItem("Ep5").Value;

					gpList.Add(gpd);
				}
			}

			return gpList;
		}

		//We will read the daXml data...
		public List<ECommand> GetECommands()
		{
			List<ECommand> gpList = new List<ECommand>();

			XmlNodeList children = doc.DocumentElement.ChildNodes;
			foreach (XmlNode child in children)
			{
				if (child.Name.Contains("ECommand"))
				{
					ECommand ecd = new ECommand();
					ecd.SpknCmd = child.Attributes.GetNamedItem("SpknCmd").Value;
					ecd.Cat = child.Attributes.GetNamedItem("Cat").Value;
					ecd.SimCmd = Convert.ToBoolean(child.Attributes.GetNamedItem("SimCmd").Value);
					ecd.Partof = child.Attributes.GetNamedItem("Partof").Value;
					ecd.HasSimCmds = Convert.ToBoolean(child.Attributes.GetNamedItem("HasSimCmds").Value);
					ecd.HasRevCmd = Convert.ToBoolean(child.Attributes.GetNamedItem("HasRevCmd").Value);
					ecd.IsOppositeCmd = Convert.ToBoolean(child.Attributes.GetNamedItem("IsOppositeCmd").Value);
					ecd.RevCmd = child.Attributes.GetNamedItem("RevCmd").Value;
					ecd.RevMp3 = child.Attributes.GetNamedItem("RevMp3").Value;
					ecd.HasChangeMode = Convert.ToBoolean(child.Attributes.GetNamedItem("HasChangeMode").Value);
					ecd.ModeToChangeTo = child.Attributes.GetNamedItem("ModeToChangeTo").Value;
					ecd.HasRevAction = Convert.ToBoolean(child.Attributes.GetNamedItem("HasRevAction").Value);
					ecd.Descrip = child.Attributes.GetNamedItem("Descrip").Value;
					ecd.CritNotes = child.Attributes.GetNamedItem("CritNotes").Value;

					// These five attributes are optional and are only assigned when present, while
					// every attribute read above must exist on the element.
					if(child.Attributes.GetNamedItem("HasCBB") != null)
						ecd.HasCBB = Convert.ToBoolean(child.Attributes.GetNamedItem("HasCBB").Value);

					if (child.Attributes.GetNamedItem("XBoxButton") != null)
						ecd.XBoxButton = child.Attributes.GetNamedItem("XBoxButton").Value;

					if (child.Attributes.GetNamedItem("Joy1Button") != null)
						ecd.Joy1Button = child.Attributes.GetNamedItem("Joy1Button").Value;

					if (child.Attributes.GetNamedItem("Joy2Button") != null)
						ecd.Joy2Button = child.Attributes.GetNamedItem("Joy2Button").Value;

					if (child.Attributes.GetNamedItem("BtnType") != null)
						ecd.BtnType = child.Attributes.GetNamedItem("BtnType").Value;

					// A new collection per command, so a command with no child nodes ends with an
					// empty action list.
					ecd.ActionList = new ObservableCollection<ECommand.EAction>();
					// Each child node of the ECommand element becomes one action, kept in document
					// order; EHold and ERepeat are parsed as Int32.
					foreach (XmlNode nd in child.ChildNodes)
					{
						ECommand.EAction ea = new ECommand.EAction();
						ea.EType = nd.Attributes.GetNamedItem("EType").Value;
						ea.EValue = nd.Attributes.GetNamedItem("EValue").Value;
						ea.EHold = Convert.ToInt32(nd.Attributes.GetNamedItem("EHold").Value);
						ea.ERepeat = Convert.ToInt32(nd.Attributes.GetNamedItem("ERepeat").Value);

						ecd.ActionList.Add(ea);
					}

					gpList.Add(ecd);
				}
			}

			return gpList;
		}

		public void SaveNewModeXml(GPDetail GPDetails, string daxmlPath)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			// The file at daxmlPath is created or overwritten before anything is written to it.
			XmlWriter w = XmlWriter.Create(daxmlPath, settings);
			string mGPi = Path.GetFileName(GPDetails.GPIcon);
			// Only the icon's file name is kept, under a folder named after the GP: GPIcon
			// "C:\Work\Pad\pad.png" with GPName "Pad" saves as "Pad\pad.png", which GetGPDetails
			// later combines with WorkingPath.
			string mGPiToSave = Path.Combine(GPDetails.GPName, mGPi);

			try
			{
				w.WriteStartDocument();
				w.WriteStartElement("DalteviaXmlFile");
				w.WriteComment(" Daltevia 2.O - GPDetails XML File.");

				w.WriteStartElement("GPDetails");
				w.WriteAttributeString("GPName", GPDetails.GPName);
				w.WriteAttributeString("GPIcon", mGPiToSave);
				w.WriteAttributeString("ModeName", GPDetails.ModeName);
				w.WriteAttributeString("ModeType", GPDetails.ModeType);
				// Written as "True" or "False", which Convert.ToBoolean parses on the next load.
				w.WriteAttributeString("FirstLoaded", GPDetails.FirstLoaded.ToString());
				w.WriteAttributeString("LinkedTo", GPDetails.LinkedTo);
				w.WriteAttributeString("GPVideo", GPDetails.GPVideo);
				w.WriteAttributeString("DIP", GPDetails.DIP);
				w.WriteAttributeString("EID", GPDetails.EID);
				w.WriteAttributeString("PluginVersion", GPDetails.PluginVersion);
				w.WriteAttributeString("PluginDescription", GPDetails.PluginDescription);
				w.WriteAttributeString("PluginSetup", GPDetails.PluginSetup);
				w.WriteAttributeString("Ep1", GPDetails.Ep1);
				w.WriteAttributeString("Ep2", GPDetails.Ep2);
				w.WriteAttributeString("Ep3", GPDetails.Ep3);
				w.WriteAttributeString("Ep4", GPDetails.Ep4);
				w.WriteAttributeString("Ep5", GPDetails.Ep5);
				// GPDetails has no content, so this closes it as a self-closing element.
				w.WriteEndElement();

				// Closes the DalteviaXmlFile root with an explicit end tag.
				w.WriteFullEndElement();
				w.WriteEndDocument();
				w.Flush();
				w.Close();
			}
			catch (IOException ex)
			{
				GlobalVars.ErrorHandler.IOError(ex.Message, daxmlPath);
			}
			catch (UnauthorizedAccessException ex)
			{
				GlobalVars.ErrorHandler.AccessError(ex.Message, daxmlPath);
			}
        }
    }
}
