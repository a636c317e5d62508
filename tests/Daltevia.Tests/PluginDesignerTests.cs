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
    using Strings = PluginDesigner.Strings;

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

        // Issue 8: the start loads the plugin and its mode, the list shows their commands, save writes them back.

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

        // Issue 9: each job's actions and commands as the designer writes them to the mode file.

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
        public void EveryActionKind_ReadsBackInTheFormItsEditorSplits()
        {
            ECommand fire = Command("fire", "",
                Action(DesignerText.KeyPressAndRelease, "A"),
                Action(DesignerText.KeyCombo, string.Join(",", DesignerText.LeftShift, "", DesignerText.LeftCtrl, "A", "5", "10")),
                Action(DesignerText.MouseMoveAbsolute, string.Join(",", 640, 360)),
                Action(DesignerText.MouseScroll, DesignerText.ScrollDown, 5, 3),
                Action(DesignerText.HoldDelay, "250"),
                Action(DesignerText.AppLoad, @"C:\Games\racer.exe"),
                Action(DesignerText.WebLoad, "http://localhost/racer"),
                Action(DesignerText.SendText, "gg, well played"),
                Action(DesignerText.PlayMp3, @"Racer\SoundFiles\horn.mp3", 0, 2, "RandomMp3List"),
                Action(DesignerText.ChangeMode, "REDIRECTLASTMODE"),
                Action(DesignerText.LoadPlugin, @"Racer\Vehicle\Pit.xml"),
                Action(DesignerText.ExecuteCommand, "boost", 83, 1));
            fire.ModeToChangeTo = string.Join(",", 0.25, -0.5);

            ECommand loaded = SaveAndLoad(ModeFile("Racer", "Vehicle", "Main"), fire);
            var byType = loaded.ActionList.ToDictionary(a => a.EType);
            Assert.Equal(fire.ActionList.Select(a => (a.EType, a.EValue, a.EHold, a.ERepeat)), loaded.ActionList.Select(a => (a.EType, a.EValue, a.EHold, a.ERepeat)));
            // The key combo: shift, alt, ctrl, key, hold before, hold after.
            Assert.Equal(new[] { DesignerText.LeftShift, "", DesignerText.LeftCtrl, "A", "5", "10" }, byType[DesignerText.KeyCombo].EValue.Split(','));
            Assert.Equal(new[] { 640, 360 }, byType[DesignerText.MouseMoveAbsolute].EValue.Split(',').Select(int.Parse));
            Assert.Equal(new[] { 0.25, -0.5 }, loaded.ModeToChangeTo.Split(',').Select(double.Parse));
            Assert.Equal("RandomMp3List", byType[DesignerText.PlayMp3].Flag1);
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

        [Fact]
        public void SimChildrenAndReverse_KeepTheirLinksInTheModeFile()
        {
            ECommand shoot = Command("shoot");
            shoot.HasSimCmds = true;
            shoot.HasRevCmd = true;
            ECommand burst = Command("shoot-burst", "shoot", Action(DesignerText.KeyPressAndRelease, "B"));
            ECommand holster = Command("holster");
            holster.RevCmd = "shoot";
            string file = ModeFile("Racer", "Vehicle", "Main");
            SaveAndLoad(file, shoot, burst, holster);

            var data = new DataService();
            data.LoadDaXML(file);
            var loaded = data.GetECommands().ToDictionary(c => c.SpknCmd);
            Assert.Equal(("shoot", true), (loaded["shoot-burst"].Partof, loaded["shoot-burst"].SimCmd));
            Assert.Equal("shoot", loaded["holster"].RevCmd);
        }

        [Fact]
        public void CommandSet_ExportedAsZip_ImportsIntoAnotherPlugin()
        {
            string file = ModeFile("Racer", "Vehicle", "Main");
            SaveAndLoad(file, Command("boost", "", Action(DesignerText.KeyPressAndRelease, "B")));

            // Export: the mode file alone at the top of the zip.
            Directory.CreateDirectory(Strings.CMD_DIRECTORY_LOCATION);
            File.Copy(file, Path.Combine(Strings.CMD_DIRECTORY_LOCATION, "Main.xml"));
            string zip = Path.Combine(temp, "Main" + Strings.ImportFileExt());
            System.IO.Compression.ZipFile.CreateFromDirectory(Strings.CMD_DIRECTORY_LOCATION, zip, System.IO.Compression.CompressionLevel.NoCompression, false);
            Directory.Delete(Strings.CMD_DIRECTORY_LOCATION, true);

            // Import: unpacked into the staging folder, then read as a mode file.
            System.IO.Compression.ZipFile.ExtractToDirectory(zip, Strings.CMD_DIRECTORY_LOCATION);
            Assert.Empty(Directory.EnumerateDirectories(Strings.CMD_DIRECTORY_LOCATION));
            var data = new DataService();
            data.LoadDaXML(Path.Combine(Strings.CMD_DIRECTORY_LOCATION, Path.GetFileNameWithoutExtension(zip) + Strings.LAUNCHER_FILETYPE()));
            Assert.Equal("boost", data.GetECommands().Single().SpknCmd);
        }

        [Fact]
        public void EmptySpokenCommand_IsKeptEmpty_NotDropped()
        {
            ECommand loaded = SaveAndLoad(ModeFile("Racer", "Vehicle", "Main"), Command("", "", Action(DesignerText.KeyPressAndRelease, "C")));
            Assert.Equal(("", "C"), (loaded.SpknCmd, loaded.ActionList.Single().EValue));
        }
    }
}
