using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using TorvoTra.ECORE;
using Xunit;
using Designer = PluginDesigner.Models;
using ECommand = PluginDesigner.Models.ECommand;

namespace Daltevia.Tests
{
    // Sets PluginManager's App.LocalAppPath, as the PluginManager tests do: not in parallel with them.
    [Collection("PluginManager")]
    public class TorvoTraCoreTests : IDisposable
    {
        private readonly string temp = Path.Combine(Path.GetTempPath(), "TorvoTraCoreTests_" + Guid.NewGuid().ToString("N"));

        public TorvoTraCoreTests() => Directory.CreateDirectory(temp);

        public void Dispose() => Directory.Delete(temp, true);

        // A command as the plugin designer makes it: a sim command names the command it is part of.
        private static ECommand Command(string spoken, string partof, string button, params (string type, string value)[] actions) => new ECommand
        {
            SpknCmd = spoken, Cat = "", SimCmd = partof != "", Partof = partof, RevCmd = "", RevMp3 = "", ModeToChangeTo = "",
            Descrip = "", CritNotes = "", HasCBB = button != "", XBoxButton = button, Joy1Button = "", Joy2Button = "", BtnType = "",
            ActionList = new ObservableCollection<ECommand.EAction>(actions.Select(a =>
                new ECommand.EAction { EType = a.type, EValue = a.value, KeyLock = "False", Flag1 = "", Flag2 = "" }))
        };

        // A mode file as the plugin designer saves a new mode and then its commands, through its own DataService.
        private static string DesignerMode(string plugins, string mode, params ECommand[] commands)
        {
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(plugins, "Race", "Vehicle")).FullName, mode + ".xml");
            var details = new Designer.GPDetail("Race", "Race.png", mode, "Vehicle", "", mode == "Drive", "", "0", "Custom", "1.0", "", "", "", "", "", "", "");
            var data = new PluginDesigner.Services.DataService();
            data.SaveNewModeXml(details, file);
            data.LoadDaXML(file);
            data.SaveXml(new ObservableCollection<Designer.GPDetail> { details }, new ObservableCollection<ECommand>(commands));
            return file;
        }

        // DalteviaMain and AppPaths are internal to the program.
        private static readonly Type Main = typeof(GamePlugin).Assembly.GetType("TorvoTra.DalteviaMain");

        private static object Get(string field) => Main.GetField(field).GetValue(null);

        private static string CurrentModeFile() => (string)typeof(GamePlugin).Assembly.GetType("TorvoTra.AppPaths").GetMethod("CurrentProfileFile").Invoke(null, null);

        [Fact]
        public void DesignerModeLoadsItsCommandListsWithEachActionAsItsDerpClass()
        {
            PluginManager.ECORE.App.LocalAppPath = temp;
            var path = DesignerMode(Path.Combine(temp, "Daltevia_Plugin"), "Drive",
                Command("Boost", "", "A", ("Press and Release", "B"), ("Key Combo", "LShiftKey,,LControlKey,A,5,5"),
                    ("MOUSEPRESS", "LEFT"), ("MOUSEWHEEL", "-2000"), ("MOUSEDEFAULTSTART", "40,0"), ("MOUSEROUNDTRIP", "40,0"), ("HOLD", "250")),
                Command("Horn", "Boost", "", ("MP3FILE", "horn.mp3"), ("SENDTEXT", "go")),
                Command("Pit", "", "", ("CHANGEMODE", "REDIRECTLASTMODE"), ("CHANGEMODE", Path.Combine("Race", "Vehicle", "Fly.xml")),
                    ("LOADPLUGIN", Path.Combine("Race", "Vehicle", "Fly.xml")), ("EXECUTECMD", "Boost"), ("Reset Command Locks", "")));
            var plugin = new GamePlugin(null);

            Assert.True(plugin.LoadGamePlugin(path));

            Assert.Equal(new[] { "Boost", "Pit" }, plugin.commandList.Select(c => c.EName));
            Assert.Equal(("Boost", "A"), (plugin.CBBCmdList.Single().EName, plugin.CBBCmdList.Single().XBoxButton));
            Assert.Equal(("Horn", "Boost"), (plugin.simCmdList.Single().EName, plugin.simCmdList.Single().Partof));
            Assert.Equal(new[] { "KP", "KC", "MP", "MW", "MAN", "MMAR", "W" }, plugin.commandList[0].actionList.Select(a => a.EType));
            Assert.Equal(new[] { "Mp3", "ST" }, plugin.simCmdList[0].actionList.Select(a => a.EType));
            Assert.Equal(new[] { "LLM", "LP", "CM", "EC", "CACL" }, plugin.commandList[1].actionList.Select(a => a.EType));
            Assert.Equal(("Race", "Drive", "Vehicle", true), (plugin.ActivePluginName, plugin.ActiveModeName, plugin.ActiveModeType, plugin.ActiveFirstLoaded));
            Assert.Equal(Path.Combine(temp, "Daltevia_Plugin", "Race", "Race.png"), plugin.ActivePluginIcon);
            Assert.Equal(path, plugin.LastActiveMode);
            Assert.False(plugin.LoadGamePlugin(Path.Combine(temp, "missing.xml")));
        }

        [Fact]
        public void PluginFolderFileWithNoModeDetailsIsPassedOver()
        {
            // As the hub does when a plugin is chosen: its first-loaded mode is found among the plugin's files.
            PluginManager.ECORE.App.LocalAppPath = temp;
            // The search pattern is "*.XML": Windows matches it in any case, Mono only in capitals.
            var drive = Path.ChangeExtension(DesignerMode(Path.Combine(temp, "Daltevia_Plugin"), "Drive"), ".XML");
            File.Move(Path.ChangeExtension(drive, ".xml"), drive);
            File.WriteAllText(Path.Combine(temp, "Daltevia_Plugin", "Race", "Notes.XML"), "<Notes />");
            var plugin = new GamePlugin(null);

            plugin.ReadAllXMLandGetFirstLoaded("Race");

            Assert.Equal(("Race", drive), (plugin.FirstLoadedXML, plugin.LoadedExecutionXMLPath));
        }

        [Fact]
        public void CommandWaitsThenChangesMode()
        {
            var plugins = Path.Combine(temp, "Daltevia_Plugin");
            PluginManager.ECORE.App.LocalAppPath = Path.Combine(temp, "Local");
            Directory.CreateDirectory(PluginManager.ECORE.App.LocalAppPath);
            var plugin = new GamePlugin(null);
            Main.GetField("RootFolder").SetValue(null, plugins);
            Main.GetField("Plugin").SetValue(null, plugin);
            DesignerMode(plugins, "Fly");
            var drive = DesignerMode(plugins, "Drive",
                Command("Take off", "", "", ("HOLD", "300"), ("CHANGEMODE", Path.Combine("Race", "Vehicle", "Fly.xml"))));
            File.Copy(drive, CurrentModeFile());
            plugin.LoadGamePlugin(drive);

            var watch = Stopwatch.StartNew();
            // The engine's run methods can't be compiled under Mono (System.Speech), so the
            // command's actions run one by one as they do there.
            plugin.commandList.Single().actionList.ForEach(action => action.ERun());

            Assert.True(watch.ElapsedMilliseconds >= 300);
            Assert.Equal("Fly", plugin.ActiveModeName);
            Assert.Equal("Fly", XDocument.Load(CurrentModeFile()).Root.Element("GPDetails").Attribute("ModeName").Value);
            Assert.True((bool)Get("IsActive"));
        }

        [Fact]
        public void SoundPlayedToItsEndFreesItsFile()
        {
            // As the engine's AudioPlaybackEngine plays a ready or standby sound: the file's reader,
            // wrapped to free it at its end, on the mixer.
            var sound = Path.Combine(temp, "Ready.wav");
            var format = WaveFormat.CreateIeeeFloatWaveFormat(44100, 2);
            using (var writer = new WaveFileWriter(sound, format)) writer.WriteSamples(new float[1000], 0, 1000);
            var reader = typeof(GamePlugin).Assembly.GetType("TorvoTra.ECORE.AutoDisposeFileReader");
            var mixer = new MixingSampleProvider(format);
            mixer.AddMixerInput((ISampleProvider)Activator.CreateInstance(reader, new AudioFileReader(sound)));

            mixer.Read(new float[4410], 0, 4410);

            Assert.Empty(mixer.MixerInputs);
            using (File.Open(sound, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void FirstStartPutsTheStockPluginWhereThePluginManagerListsIt()
        {
            // A fresh machine: no data folder yet. The main program's start, then the plugin manager's.
            PluginManager.ECORE.App.LocalAppPath = Path.Combine(temp, "Local");
            foreach (var step in new[] { "InitPaths", "EnsureProfileFiles", "LoadCurrentProfile" })
                Main.GetMethod(step, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            typeof(PluginManager.Functions).GetMethod("InitializePaths", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

            var stock = PluginManager.GlobalTools.GetInstalledPlugins().Single();
            Assert.Equal(new[] { "Daltevia", "Standard" }, new[] { stock.GPName, stock.ModeType });
            Assert.True(File.Exists(Path.Combine(temp, "Local", "Daltevia_Plugin", "Daltevia", "Standard", "Daltevia.xml")));
        }
    }
}
