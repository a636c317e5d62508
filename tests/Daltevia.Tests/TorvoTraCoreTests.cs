using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Derp;
using TorvoTra.ECORE;
using Xunit;

namespace Daltevia.Tests
{
    // Sets PluginManager's App.LocalAppPath, as the PluginManager tests do: not in parallel with them.
    [Collection("PluginManager")]
    public class TorvoTraCoreTests : IDisposable
    {
        private readonly string temp = Path.Combine(Path.GetTempPath(), "TorvoTraCoreTests_" + Guid.NewGuid().ToString("N"));

        public TorvoTraCoreTests() => Directory.CreateDirectory(temp);

        public void Dispose() => Directory.Delete(temp, true);

        private static string Command(string type, string name, string partOf, string actions) =>
            $"<BaseCommand commandType=\"{type}\" execute_timer=\"0\" Name=\"{name}\" Header=\"\" SubHeader=\"\" SpknCmd=\"{name}\" Partof=\"{partOf}\" " +
            $"RevMp3=\"\" RevCmd=\"\" HasSimCmds=\"{partOf == "" && type == "true"}\" HasRevAction=\"False\" ModeToChangeTo=\"\">{actions}</BaseCommand>";

        private static string Action(string kind, string value, string repeat = "1") =>
            $"<EAction EType=\"{kind}\" EValue=\"{value}\" EHold=\"\" ERepeat=\"{repeat}\" KeyLock=\"False\" Flag1=\"False\" Flag2=\"\" />";

        // A mode file as the plugin reader takes it: the plugin's details, its active mode and its commands.
        private string WriteMode(string folder, string mode, params string[] commands)
        {
            var path = Path.Combine(folder, "Race", "Vehicle", mode + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<DalteviaXmlFile>" +
                $"<GPDetails GPName=\"Race\" GPIcon=\"Race\\Race.png\" ModeName=\"{mode}\" ModeType=\"Vehicle\" FirstLoaded=\"True\" LinkedTo=\"\" GPVideo=\"\" DIP=\"\" EID=\"\" " +
                "PluginVersion=\"1.0\" PluginDescription=\"\" PluginSetup=\"\" Ep1=\"\" Ep2=\"\" Ep3=\"\" Ep4=\"\" Ep5=\"\" />" +
                $"<ActiveMode Game_Name=\"Race\" Game_icon=\"Race\\Race.png\" Execute_mode_name=\"{mode}\" execute_type=\"Vehicle\" First_Loaded=\"true\" />" +
                string.Concat(commands) + "</DalteviaXmlFile>");
            return path;
        }

        // DalteviaMain and AppPaths are internal to the program.
        private static readonly Type Main = typeof(GamePlugin).Assembly.GetType("TorvoTra.DalteviaMain");

        private static object Get(string field) => Main.GetField(field).GetValue(null);

        private static string CurrentModeFile() => (string)typeof(GamePlugin).Assembly.GetType("TorvoTra.AppPaths").GetMethod("CurrentProfileFile").Invoke(null, null);

        private static XmlNode Node(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void PluginLoadsItsModeAndCommandLists()
        {
            var path = WriteMode(temp, "Drive",
                Command("true", "Boost", "", Action("W", "10", "2")),
                Command("INSERT", "Pit", "", Action("W", "10")),
                Command("false", "Horn", "Boost", Action("W", "10")));
            var plugin = new GamePlugin(null);

            Assert.True(plugin.LoadGamePlugin(path));

            Assert.Equal(new[] { "Boost", "Pit" }, plugin.commandList.Select(c => c.EName));
            Assert.Equal(new[] { "Boost" }, plugin.CBBCmdList.Select(c => c.EName));
            Assert.Equal("Boost", plugin.simCmdList.Single().Partof);
            Assert.True(plugin.commandList[0].HasSimCmds);
            Assert.Equal(2, plugin.commandList[0].actionList.Count);
            Assert.Equal("Race", plugin.ActivePluginName);
            Assert.Equal("Drive", plugin.ActiveModeName);
            Assert.Equal("Vehicle", plugin.ActiveModeType);
            Assert.True(plugin.ActiveFirstLoaded);
            Assert.Equal(path, plugin.LastActiveMode);
            Assert.False(plugin.LoadGamePlugin(Path.Combine(temp, "missing.xml")));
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
            WriteMode(plugins, "Fly");
            var drive = WriteMode(plugins, "Drive",
                Command("true", "Take off", "", Action("W", "300") + Action("LP", "Race\\Vehicle\\Fly.xml")));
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

        [Fact]
        public void UnknownActionKindIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => new ECmdLoader(Node(Command("true", "Jump", "", Action("JUMP", "1")))));
        }
    }
}
