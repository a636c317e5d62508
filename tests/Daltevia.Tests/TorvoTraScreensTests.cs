using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using PluginManager.ECORE;
using TorvoTra.ECORE;
using TorvoTra.Models;
using TorvoTra.Services;
using TorvoTra.ViewModels;
using Xunit;

// The programs' tests share statics (the data folder, the plugin folder, the settings), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Daltevia.Tests
{
    /// <summary>
    /// The main program's screens, run through the code under them that loads under Mono: the
    /// program's hub (DalteviaMain) and helpers, the data service and the hub view
    /// model's plugin update check, on folders made in a temp folder.
    /// </summary>
    public class TorvoTraScreensTests : IDisposable
    {
        private readonly string temp = Path.Combine(Path.GetTempPath(), "TorvoTraScreensTests_" + Guid.NewGuid().ToString("N"));

        public TorvoTraScreensTests()
        {
            Directory.CreateDirectory(temp);
            App.LocalAppPath = Path.Combine(temp, "Local");
            Directory.CreateDirectory(App.LocalAppPath);
        }

        public void Dispose() => Directory.Delete(temp, true);

        // DalteviaMain and Setup are internal to the program.
        private static readonly Assembly Program = typeof(GamePlugin).Assembly;

        private static Type Internal(string name) => Program.GetType("TorvoTra." + name);

        private static void SetMain(string field, object value) => Internal("DalteviaMain").GetField(field).SetValue(null, value);

        private static void SetProfiles(object value) => Internal("DalteviaMain").GetProperty("Profiles").SetValue(null, value);

        private static object Call(string type, string method) => Internal(type).GetMethod(method).Invoke(null, null);

        private static string Details(string name, string mode, bool firstLoaded, string type = "Standard") =>
            $"<GPDetails GPName=\"{name}\" GPIcon=\"{name}\\{name}.png\" ModeName=\"{mode}\" ModeType=\"{type}\" FirstLoaded=\"{firstLoaded}\" LinkedTo=\"\" GPVideo=\"\" DIP=\"\" EID=\"\" " +
            "PluginVersion=\"1.0\" PluginDescription=\"\" PluginSetup=\"\" Ep1=\"\" Ep2=\"\" Ep3=\"\" Ep4=\"\" Ep5=\"\" />";

        private void Write(string relative, string xml)
        {
            var path = Path.Combine(temp, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, xml);
        }

        [Fact]
        public async Task LoadPluginListsTheFirstLoadedModeOfEachInstalledPluginOfAnyModeType()
        {
            Write(Path.Combine("Race", "Standard", "Drive.xml"), "<DalteviaXmlFile>" + Details("Race", "Drive", true) + "</DalteviaXmlFile>");
            Write(Path.Combine("Race", "Standard", "Fly.xml"), "<DalteviaXmlFile>" + Details("Race", "Fly", false) + "</DalteviaXmlFile>");
            // A new plugin's first mode in the designer is of the type Misc.
            Write(Path.Combine("Boat", "Misc", "Sail.xml"), "<DalteviaXmlFile>" + Details("Boat", "Sail", true, "Misc") + "</DalteviaXmlFile>");
            // Paths that hold two mode types' names are looked at twice, and listed once.
            Write(Path.Combine("Jet", "Vehicle", "Standard.xml"), "<DalteviaXmlFile>" + Details("Jet", "Standard", true, "Vehicle") + "</DalteviaXmlFile>");
            Write(Path.Combine("Tank", "Character", "Interface.xml"), "<DalteviaXmlFile>" + Details("Tank", "Interface", true, "Character") + "</DalteviaXmlFile>");
            SetMain("RootFolder", temp);
            SetProfiles(new ObservableCollection<GPDetail>());

            await (Task)Call("DalteviaMain", "LoadProfilesAsync");
            var installed = (IEnumerable<GPDetail>)Call("Setup", "GetInstalledGPDetails");

            Assert.Equal(new[] { "Boat Sail", "Jet Standard", "Race Drive", "Tank Interface" }, installed.Select(p => p.GPName + " " + p.ModeName).OrderBy(p => p));
            Assert.Equal(Path.Combine(temp, "Race\\Race.png"), installed.Single(p => p.GPName == "Race").GPIcon);
        }

        [Fact]
        public void ChosenPluginIsWrittenAsTheModeFileTheHubReads()
        {
            var chosen = new GPDetail("Race", Path.Combine(temp, "Race", "Race.png"), "Drive", "Standard", "", true, "", "", "EID", "2.1", "Fast cars", "", "", "", "", "", "");
            var modeFile = Path.Combine(temp, "ActiveMode.xml");
            var data = new DataService();

            data.SaveNewModeXml(chosen, modeFile);
            data.LoadDaXML(modeFile);
            var read = data.GetGPDetails().ElementAt(0);

            Assert.Equal("Race\\Race.png", System.Xml.Linq.XDocument.Load(modeFile).Root.Element("GPDetails").Attribute("GPIcon").Value.Replace('/', '\\'));
            Assert.Equal(new object[] { "Race", "Drive", "Standard", true, "2.1", "Fast cars" },
                new object[] { read.GPName, read.ModeName, read.ModeType, read.FirstLoaded, read.PluginVersion, read.PluginDescription });
        }

        [Fact]
        public void InfoShowsTheCommandsOfTheActiveModesOwnFile()
        {
            Write(Path.Combine("Race", "Misc", "Drive.xml"), "<DalteviaXmlFile>" + Details("Race", "Drive", true, "Misc") +
                "<ECommand SpknCmd=\"boost\" Cat=\"\" SimCmd=\"False\" Partof=\"\" HasSimCmds=\"False\" HasRevCmd=\"False\" IsOppositeCmd=\"False\" RevCmd=\"\" " +
                "RevMp3=\"\" HasChangeMode=\"False\" ModeToChangeTo=\"\" HasRevAction=\"False\" Descrip=\"\" CritNotes=\"\" /></DalteviaXmlFile>");
            Write(Path.Combine("Local", "ActiveMode.xml"), "<DalteviaXmlFile>" + Details("Race", "Drive", true, "Misc") + "</DalteviaXmlFile>");
            SetMain("RootFolder", temp);

            var info = new InfoViewModel();

            Assert.Equal("Race Drive boost", info.PluginInfo.GPName + " " + info.PluginInfo.ModeName + " " + info.ECommands.Single().SpknCmd);
        }

        [Theory]
        [InlineData("1.1", true)]
        [InlineData("1.0", false)]
        public async Task HubOffersTheManagerUpdateOfAnInstalledPluginOlderThanTheLibrarys(string libraryVersion, bool update)
        {
            // The plugin's first mode and a second one, as the plugin manager writes them.
            Directory.CreateDirectory(Path.Combine(temp, "Race", "Character"));
            foreach (var mode in new[] { "Drive", "Fly" })
            {
                var written = new global::PluginManager.Models.GPDetail("Race", "Race.png", mode, "Character", "", mode == "Drive",
                    "", "0", "Custom", "1.0", "Cars", "", "", "", "", "", "");
                new global::PluginManager.Services.DataService().SaveNewModeXml(written, Path.Combine(temp, "Race", "Character", mode + ".xml"));
            }
            var library = Path.Combine(temp, "PluginList.xml");
            File.WriteAllText(library, $"<plugins><plugin name=\"Race\" version=\"{libraryVersion}\" icon=\"r.png\" description=\"Cars\" author=\"Ann\" url=\"http://localhost/Race.zip\" CPU=\"\" GPU=\"\" OS=\"\" PN=\"\" RAM=\"\" /></plugins>");
            global::PluginManager.PathTools.PluginListAddress = library;
            SetMain("RootFolder", temp);
            // The view model's constructor starts WPF timers and the engine, so only its lists are set up.
            var hub = (DalteviaViewModel)FormatterServices.GetUninitializedObject(typeof(DalteviaViewModel));
            hub.InstalledPlugins = new ObservableCollection<GPDetail>();
            hub.AvailablePlugins = new ObservableCollection<IPDetail>();
            hub.ShowManagerButton = true;

            hub.GetInstalledPluginData();
            await (Task)typeof(DalteviaViewModel).GetMethod("DownloadManagerBK", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hub, null);

            Assert.Equal("Race 1.0", hub.InstalledPlugins.Single().GPName + " " + hub.InstalledPlugins.Single().PluginVersion);
            Assert.Equal(new[] { "Ann", libraryVersion, "http://localhost/Race.zip" },
                new[] { hub.AvailablePlugins.Single().Author, hub.AvailablePlugins.Single().PluginVersion, hub.AvailablePlugins.Single().PluginS3Location });
            Assert.Equal(update, hub.ShowManagerUpdateButton);
            Assert.Equal(!update, hub.ShowManagerButton);
        }
    }
}
