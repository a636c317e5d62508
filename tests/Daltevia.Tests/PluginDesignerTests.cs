using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PluginDesigner;
using PluginDesigner.ECORE;
using PluginDesigner.Models;
using PluginDesigner.Services;
using Xunit;

namespace Daltevia.Tests
{
    using Globals = PluginDesigner.Globals;

    /// <summary>
    /// The designer's jobs through its data service, settings and models, on a data folder made in a
    /// temp folder. The view model holds WPF brushes and can't load under Mono, so each job is
    /// followed to the files it reads and writes.
    /// </summary>
    [Collection("PluginDesigner")]
    public class PluginDesignerTests : IDisposable
    {
        private readonly string temp = Path.Combine(Path.GetTempPath(), "PluginDesignerTests_" + Guid.NewGuid().ToString("N"));

        public PluginDesignerTests()
        {
            C.DalteviaPath = temp;
            Directory.CreateDirectory(Globals.PluginsDirectory);
        }

        public void Dispose() => Directory.Delete(temp, true);

        private string ModeFile(string plugin, string type, string mode)
        {
            string dir = Directory.CreateDirectory(Path.Combine(Globals.PluginsDirectory, plugin, type)).FullName;
            return Path.Combine(dir, mode + ".xml");
        }

        private static XElement Details(string plugin, string type, string mode) =>
            new XElement("GPDetails", new XAttribute("GPName", plugin), new XAttribute("GPIcon", plugin + "\\" + plugin + ".png"),
                new XAttribute("ModeName", mode), new XAttribute("ModeType", type), new XAttribute("FirstLoaded", "True"),
                new XAttribute("LinkedTo", ""), new XAttribute("GPVideo", ""), new XAttribute("DIP", "0"), new XAttribute("EID", "Custom"),
                new XAttribute("PluginVersion", "1.0"), new XAttribute("PluginDescription", "About"), new XAttribute("PluginSetup", ""),
                new XAttribute("Ep1", ""), new XAttribute("Ep2", ""), new XAttribute("Ep3", ""), new XAttribute("Ep4", ""), new XAttribute("Ep5", ""));

        private static ECommand Command(string spoken, string partof = "", params ECommand.EAction[] actions) => new ECommand
        {
            SpknCmd = spoken, Cat = "Weapons", SimCmd = partof != "", Partof = partof, RevCmd = "", RevMp3 = "", ModeToChangeTo = "",
            Descrip = "", CritNotes = "", XBoxButton = "", Joy1Button = "", Joy2Button = "", BtnType = "",
            ActionList = new ObservableCollection<ECommand.EAction>(actions)
        };

        private static ECommand.EAction Action(string type, string value, int hold = 5, int repeat = 0, string flag1 = "", string flag2 = "") =>
            new ECommand.EAction { EType = type, EValue = value, EHold = hold, ERepeat = repeat, KeyLock = "", Flag1 = flag1, Flag2 = flag2 };

        [Fact]
        public void OwnResources_AreReadFromTheBuiltProgram()
        {
            // Every step of the start and of the command and action editors reads these.
            Assert.Equal((".xml", "Default"), (PluginDesigner.Properties.Resources.ModeFileExtension, PluginDesigner.Properties.Resources.DefaultPluginName));
        }

        // The start loads the plugin and its mode, the list shows their commands, save writes them back.

        [Fact]
        public void ModeXml_LoadedAndSavedBack_InTheNamesTheMainProgramReads()
        {
            string file = ModeFile("Racer", "Vehicle", "Main");
            new XDocument(new XElement("DalteviaXmlFile", Details("Racer", "Vehicle", "Main"),
                new XElement("ECommand", new XAttribute("SpknCmd", "boost"), new XAttribute("Cat", "Flight"), new XAttribute("SimCmd", "False"),
                    new XAttribute("Partof", ""), new XAttribute("HasSimCmds", "False"), new XAttribute("HasRevCmd", "False"),
                    new XAttribute("IsOppositeCmd", "False"), new XAttribute("RevCmd", ""), new XAttribute("RevMp3", ""),
                    new XAttribute("HasChangeMode", "False"), new XAttribute("ModeToChangeTo", ""), new XAttribute("HasRevAction", "False"),
                    new XAttribute("Descrip", ""), new XAttribute("CritNotes", ""),
                    new XElement("EAction", new XAttribute("EType", DesignerText.KeyPressAndRelease), new XAttribute("EValue", "B"),
                        new XAttribute("EHold", "5"), new XAttribute("ERepeat", "0"), new XAttribute("KeyLock", ""),
                        new XAttribute("Flag1", ""), new XAttribute("Flag2", ""))))).Save(file);

            var data = new DataService();
            data.LoadDaXML(file);
            GPDetail mode = data.GetGPDetails().Single();
            ECommand boost = data.GetECommands().Single();
            Assert.Equal(("Racer", "Vehicle", "Main", true), (mode.GPName, mode.ModeType, mode.ModeName, mode.FirstLoaded));
            Assert.Equal(Path.Combine(Globals.PluginsDirectory, "Racer\\Racer.png"), mode.GPIcon);
            Assert.Equal(("boost", "B", ""), (boost.SpknCmd, boost.ActionList.Single().EValue, boost.XBoxButton ?? ""));

            boost.SpknCmd = "nitro";
            boost.ActionList.Add(Action(DesignerText.HoldDelay, "250"));
            data.SaveXml(new ObservableCollection<GPDetail> { mode }, new ObservableCollection<ECommand> { boost });

            XElement root = XDocument.Load(file).Root;
            Assert.Equal("DalteviaXmlFile", root.Name.LocalName);
            Assert.Equal(Path.Combine("Racer", "Racer.png"), (string)root.Element("GPDetails").Attribute("GPIcon"));
            XElement saved = root.Element("ECommand");
            Assert.Equal("nitro", (string)saved.Attribute("SpknCmd"));
            Assert.Equal(new[] { "B", "250" }, saved.Elements().Select(a => (string)a.Attribute("EValue")));
            data.LoadDaXML(file);
            Assert.Equal(2, data.GetECommands().Single().ActionList.Count);
        }

        [Fact]
        public void NewMode_HoldsTheDetailsAndNoCommands()
        {
            var data = new DataService();
            var mode = new GPDetail("Racer", "Racer\\Racer.png", "Pit", "Vehicle", "", false, "", "0", "Custom", "1.0", "About", "", "", "", "", "", "");
            string file = ModeFile("Racer", "Vehicle", "Pit");
            data.SaveNewModeXml(mode, file);

            data.LoadDaXML(file);
            Assert.Equal(("Pit", "Vehicle", false), data.GetGPDetails().Select(d => (d.ModeName, d.ModeType, d.FirstLoaded)).Single());
            Assert.Empty(data.GetECommands());
        }

        [Fact]
        public void Save_NamesTheEditedMode_ThatTheNextStartOpens()
        {
            // Save: the mode's commands to its file, then the mode's details to the default plugin file.
            var data = new DataService();
            var pit = new GPDetail("Racer", "Racer\\Racer.png", "Pit", "Vehicle", "", false, "", "0", "Custom", "1.0", "", "", "", "", "", "", "");
            string modeFile = ModeFile("Racer", "Vehicle", "Pit");
            data.SaveNewModeXml(pit, modeFile);
            data.LoadDaXML(modeFile);
            data.SaveXml(new ObservableCollection<GPDetail> { pit }, new ObservableCollection<ECommand> { Command("pit stop") });
            data.SaveNewModeXml(pit, Globals.DefaultPluginFile);

            // Start: the default plugin file's first details name the mode file that is loaded.
            data.LoadDaXML(Globals.DefaultPluginFile);
            GPDetail first = data.GetGPDetails().ElementAt(0);
            data.LoadDaXML(Path.Combine(Globals.PluginsDirectory, first.GPName, first.ModeType, first.ModeName) + ".xml");
            Assert.Equal("pit stop", data.GetECommands().Single().SpknCmd);
        }

        [Fact]
        public void Settings_FirstStartWritesTheDefaults_ThatLoad()
        {
            var settings = new ESettings();
            Assert.True(File.Exists(Path.Combine(temp, "ESettings.xml")));
            // No last command yet, instructions shown, listening off, and booleans that parse.
            Assert.Equal(("None", true, false, 5, "en-US"), (settings.E3, settings.ShowInstructions, settings.ODDActive, settings.ConfLevel, settings.AppLang));
            Assert.Equal(("Settings", "Free"), (XDocument.Load(settings.ESettingsFilePath).Root.Elements().Single().Name.LocalName, settings.LicenseStatus));
        }

        [Fact]
        public void EmptySettingsFile_IsRewrittenWithTheDefaults()
        {
            Directory.CreateDirectory(temp);
            File.WriteAllText(Path.Combine(temp, "ESettings.xml"), "");
            Assert.Equal("None", new ESettings().E3);
            Assert.Contains("ShowInstructions=\"True\"", File.ReadAllText(Path.Combine(temp, "ESettings.xml")));
        }

        // A command copied into another mode, as the copy view confirms it.

        private static ECommand SaveAndLoad(string file, params ECommand[] commands)
        {
            var data = new DataService();
            var mode = new GPDetail("Racer", "Racer\\Racer.png", "Main", "Vehicle", "", true, "", "0", "Custom", "1.0", "", "", "", "", "", "", "");
            data.SaveNewModeXml(mode, file);
            data.LoadDaXML(file);
            data.SaveXml(new ObservableCollection<GPDetail> { mode }, new ObservableCollection<ECommand>(commands));
            data.LoadDaXML(file);
            return data.GetECommands().First();
        }

        [Fact]
        public void CommandCopiedToAnotherMode_JoinsThatModesCommands()
        {
            string pit = ModeFile("Racer", "Vehicle", "Pit");
            SaveAndLoad(pit, Command("pit stop"));

            // As the copy view's confirm does: the command through the temp file into the other mode.
            var data = new DataService();
            data.SaveTempXml(new List<ECommand> { Command("boost", "", Action(DesignerText.KeyPressAndRelease, "B")) },
                Path.Combine(Utility.Paths.TempFolder(), PluginDesigner.Res.Strings.CopyCmdFile()));
            data.LoadCopyToXML(pit);
            data.CopyToOtherCmdSet(pit);

            data.LoadDaXML(pit);
            Assert.Equal(new[] { "pit stop", "boost" }, data.GetECommands().Select(c => c.SpknCmd));
            Assert.Equal("B", data.GetECommands().Last().ActionList.Single().EValue);
        }
    }
}
