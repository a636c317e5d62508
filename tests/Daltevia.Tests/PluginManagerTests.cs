using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml.Linq;
using PluginManager;
using PluginManager.ECORE;
using PluginManager.Helpers;
using PluginManager.Models;
using PluginManager.Services;
using PluginManager.ViewModels;
using Xunit;
using App = PluginManager.ECORE.App;

namespace Daltevia.Tests
{
    /// <summary>
    /// The plugin manager's jobs, run through its settings, tools, data service and view model on
    /// plugin folders made in a temp folder. The view model's constructor and its WPF collection
    /// views don't load under Mono, so it is set up with the state its constructor and first tick
    /// give it, with a plain list view in place of the WPF one.
    /// </summary>
    [Collection("PluginManager")]
    public class PluginManagerTests : IDisposable
    {
        private readonly string temp = Path.Combine(Path.GetTempPath(), "PluginManagerTests_" + Guid.NewGuid().ToString("N"));
        private readonly string plugins;

        public PluginManagerTests()
        {
            App.LocalAppPath = Path.Combine(temp, "Local");
            plugins = Strings.GamePath();
            Directory.CreateDirectory(plugins);
            Functions.GamePath = plugins;
            Functions.Settings = new ESettings();
        }

        public void Dispose() => Directory.Delete(temp, true);

        /// <summary>A plugin as the designer writes it: icon, first mode with a command whose sound and action paths start with the plugin's name.</summary>
        private void MakePlugin(string name, string version = "1.0.0", string eid = "Custom")
        {
            string modeDir = Directory.CreateDirectory(Path.Combine(plugins, name, "Character")).FullName;
            File.WriteAllBytes(Path.Combine(plugins, name, name + ".png"), new byte[] { 1 });
            new XElement("DalteviaXmlFile",
                new XElement("GPDetails", new XAttribute("GPName", name), new XAttribute("GPIcon", name + "\\" + name + ".png"),
                    new XAttribute("ModeName", "Main"), new XAttribute("ModeType", "Character"), new XAttribute("FirstLoaded", "True"),
                    new XAttribute("LinkedTo", ""), new XAttribute("GPVideo", ""), new XAttribute("DIP", "0"), new XAttribute("EID", eid),
                    new XAttribute("PluginVersion", version), new XAttribute("PluginDescription", "About " + name),
                    new XAttribute("PluginSetup", "Bind keys"), new XAttribute("Ep1", ""), new XAttribute("Ep2", ""),
                    new XAttribute("Ep3", ""), new XAttribute("Ep4", ""), new XAttribute("Ep5", "")),
                new XElement("ECommand", new XAttribute("SpknCmd", "fire"), new XAttribute("Cat", ""), new XAttribute("SimCmd", "False"),
                    new XAttribute("Partof", ""), new XAttribute("HasSimCmds", "False"), new XAttribute("HasRevCmd", "False"),
                    new XAttribute("IsOppositeCmd", "False"), new XAttribute("RevCmd", ""), new XAttribute("RevMp3", name + "\\SoundFiles\\a.mp3"),
                    new XElement("EAction", new XAttribute("EType", "MP3FILE"), new XAttribute("EValue", name + "\\SoundFiles\\b.mp3"),
                        new XAttribute("EHold", "0"), new XAttribute("ERepeat", "0"))))
                .Save(Path.Combine(modeDir, "Main.xml"));
            // A second mode of the same plugin, not the first loaded one: it doesn't list the plugin again.
            File.WriteAllText(Path.Combine(modeDir, "Other.xml"), File.ReadAllText(Path.Combine(modeDir, "Main.xml")).Replace("FirstLoaded=\"True\"", "FirstLoaded=\"False\""));
        }

        /// <summary>The view model as its constructor and first tick leave it, with the installed plugins loaded.</summary>
        private static PluginManagerViewModel ViewModel()
        {
            var vm = (PluginManagerViewModel)FormatterServices.GetUninitializedObject(typeof(PluginManagerViewModel));
            vm.data = new DataService();
            vm.InstalledPlugins = new ObservableCollection<GPDetail>(GlobalTools.GetInstalledPlugins());
            vm.AvailablePlugins = new ObservableCollection<IPDetail>();
            vm.GPList = new ListView(vm.InstalledPlugins);
            vm.IsUnlocked = true;
            vm.ShowInstalledPluginsView = true;
            vm.GPList.MoveCurrentToFirst();
            vm.ESelectedGamePlugin = (GPDetail)vm.GPList.CurrentItem;
            return vm;
        }

        private static object Run(PluginManagerViewModel vm, string method, params object[] args) =>
            typeof(PluginManagerViewModel).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(vm, args);

        private static void Select(PluginManagerViewModel vm, string name)
        {
            vm.GPList.MoveCurrentTo(vm.InstalledPlugins.Single(p => p.GPName == name));
            vm.ESelectedGamePlugin = (GPDetail)vm.GPList.CurrentItem;
        }

        /// <summary>A mode file's text, with path separators as on Windows.</summary>
        private string Mode(string name) => Windows(File.ReadAllText(Path.Combine(plugins, name, "Character", "Main.xml")));

        private static string Windows(string path) => path.Replace('/', '\\');

        /// <summary>
        /// Runs a command that first looks at the running processes; under Mono a process that ends
        /// meanwhile makes that look throw, so it is tried again.
        /// </summary>
        private static void WithProcessLookup(Action command)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    command();
                    return;
                }
                catch (Exception e) when (attempt < 5 && (e is InvalidOperationException || e.InnerException is InvalidOperationException))
                {
                }
            }
        }

        [Fact]
        public void StartCreatesSettingsWithDefaultsAndReadsThemBack()
        {
            var settings = Functions.Settings;

            Assert.True(File.Exists(App.ESettingsFilePath));
            Assert.Equal("3.3.2.0", settings.DalteviaVersion);
            Assert.Equal(66, settings.DalteviaVoiceVol);
            Assert.True(settings.ShowInstructions);
            Assert.Equal("Free", settings.LicenseStatus);

            File.WriteAllText(App.ESettingsFilePath, File.ReadAllText(App.ESettingsFilePath).Replace("LastActiveMode=\"Standard\"", "LastActiveMode=\"C:\\P\\Foo\\Misc\\Bar.xml\""));
            Assert.Equal("C:\\P\\Foo\\Misc\\Bar.xml", new ESettings().LastActiveMode);

            var extras = new ExtraSettings();
            Assert.Equal("100,100", extras.LastManagerPos);
            Assert.Equal("1", extras.LastMonitorCount);
            Assert.Equal("Extras", XDocument.Load(Dot.Paths.EL()).Root.Elements().Single().Name.LocalName);
        }

        [Fact]
        public void StartListsEachInstalledPluginOnceFromItsFirstLoadedMode()
        {
            MakePlugin("Foo");
            MakePlugin("Bar", "2.0.0");

            var installed = GlobalTools.GetInstalledPlugins().OrderBy(p => p.GPName).ToList();

            Assert.Equal(new[] { "Bar", "Foo" }, installed.Select(p => p.GPName));
            Assert.Equal(Windows(Path.Combine(plugins, "Foo", "Foo.png")), Windows(installed[1].GPIcon));
            Assert.Equal("Main", installed[1].ModeName);
            Assert.Equal("2.0.0", installed[0].PluginVersion);
            Assert.Equal("Custom", installed[0].EID);
        }

        [Fact]
        public void StartWritesTheBuiltInPluginWhichIsListedButLocked()
        {
            MakePlugin("Foo");
            typeof(Functions).GetMethod("InitializePaths", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            typeof(Functions).GetMethod("EnsureCoreXml", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

            var vm = ViewModel();

            Assert.Equal(new[] { "Daltevia", "Foo" }, vm.InstalledPlugins.Select(p => p.GPName).OrderBy(n => n));
            Select(vm, "Daltevia");
            Assert.Equal(Windows(Path.Combine(plugins, "Daltevia", "Daltevia.png")), Windows(vm.ESelectedGamePlugin.GPIcon));
            WithProcessLookup(() => vm.NewEditPlugin());
            Assert.Equal(Strings.HelpContentEditInProgramPlugin, vm.HelpContent);
            Assert.False(vm.ShowEditPluginView);
        }

        [Fact]
        public void NewPluginGetsItsFolderDefaultIconAndFirstMode()
        {
            var vm = ViewModel();
            WithProcessLookup(() => vm.NewAddPlugin());
            vm.PluginBeingEdited.GPName = "Foo";
            vm.PluginBeingEdited.ModeName = "Main";
            vm.ESelectedModeType = new ModeModel { ModeType = "Vehicle" };

            vm.Confirm();

            Assert.True(File.Exists(Path.Combine(plugins, "Foo", "Foo.png")));
            var mode = XDocument.Load(Path.Combine(plugins, "Foo", "Vehicle", "Main.xml")).Root.Element("GPDetails");
            Assert.Equal("Foo\\Foo.png", Windows((string)mode.Attribute("GPIcon")));
            Assert.Equal("True", (string)mode.Attribute("FirstLoaded"));
            Assert.Equal("Foo", vm.ESelectedGamePlugin.GPName);
            Assert.Equal("Vehicle", GlobalTools.GetInstalledPlugins().Single().ModeType);
        }

        [Fact]
        public void EditRenamesThePluginFolderIconAndEveryPathInItsModes()
        {
            MakePlugin("Foo");
            var vm = ViewModel();
            WithProcessLookup(() => vm.NewEditPlugin());
            vm.PluginBeingEdited.GPName = "Bar";
            vm.PluginBeingEdited.PluginDescription = "New text";

            vm.Confirm();

            Assert.False(Directory.Exists(Path.Combine(plugins, "Foo")));
            Assert.True(File.Exists(Path.Combine(plugins, "Bar", "Bar.png")));
            string mode = Mode("Bar");
            Assert.Contains("GPName=\"Bar\" GPIcon=\"Bar\\Bar.png\"", mode);
            Assert.Contains("PluginDescription=\"New text\"", mode);
            Assert.Contains("RevMp3=\"Bar\\SoundFiles\\a.mp3\"", mode);
            Assert.Contains("EValue=\"Bar\\SoundFiles\\b.mp3\"", mode);
            Assert.Equal("Bar", vm.ESelectedGamePlugin.GPName);
            Assert.False(vm.ShowEditPluginView);
        }

        [Fact]
        public void EditedIconIsResizedTo128Square()
        {
            string image = Path.Combine(temp, "wide.png");
            using (var bitmap = new Bitmap(300, 90))
            {
                bitmap.Save(image);
            }

            using (var icon = ImageHelper.ResizeImage(image))
            {
                Assert.Equal(new Size(128, 128), icon.Size);
            }
        }

        [Fact]
        public void DuplicateCopiesThePluginUnderTheNewNameAndUnlocksIt()
        {
            MakePlugin("Foo", eid: "WGI");
            var vm = ViewModel();
            WithProcessLookup(() => Run(vm, "NewDuplicatePlugin"));
            vm.PluginBeingEdited.GPName = "Foo Copy";

            vm.Confirm();

            Assert.True(File.Exists(Path.Combine(plugins, "Foo", "Foo.png")));
            Assert.True(File.Exists(Path.Combine(plugins, "Foo Copy", "Foo Copy.png")));
            Assert.False(File.Exists(Path.Combine(plugins, "Foo Copy", "Foo.png")));
            string copy = Mode("Foo Copy");
            Assert.Contains("EID=\"Custom\"", copy);
            Assert.Contains("RevMp3=\"Foo Copy\\SoundFiles\\a.mp3\"", copy);
            Assert.Contains("GPName=\"Foo\"", Mode("Foo"));
            Assert.Equal(new[] { "Foo", "Foo Copy" }, vm.InstalledPlugins.Select(p => p.GPName).OrderBy(n => n));
        }

        [Fact]
        public void DeleteRemovesTheFolderAndMakesAnotherPluginActive()
        {
            MakePlugin("Bar");
            MakePlugin("Foo");
            var vm = ViewModel();
            Select(vm, "Foo");
            WithProcessLookup(() => Run(vm, "NewDeletePlugin"));
            vm.IsDeleteChecked = true;

            vm.Confirm();

            Assert.False(Directory.Exists(Path.Combine(plugins, "Foo")));
            Assert.Equal(new[] { "Bar" }, vm.InstalledPlugins.Select(p => p.GPName));
            Assert.Equal("Bar", (string)XDocument.Load(PathTools.ActiveModeXmlPath()).Root.Element("GPDetails").Attribute("GPName"));
        }

        [Fact]
        public void ActiveModeWrittenForDesignerAndDalteviaReadsBack()
        {
            MakePlugin("Foo");
            var vm = ViewModel();

            vm.data.SaveNewModeXml(vm.ESelectedGamePlugin, PathTools.ActiveModeXmlPath());

            // The main program reads the active mode the manager hands it.
            var reader = new TorvoTra.Services.DataService();
            reader.LoadDaXML(PathTools.ActiveModeXmlPath());
            var active = reader.GetGPDetails().Single();
            Assert.Equal("Foo", active.GPName);
            Assert.Equal(Windows(Path.Combine(plugins, "Foo", "Foo.png")), Windows(active.GPIcon));
            Assert.Equal("Main", active.ModeName);
            Assert.True(active.FirstLoaded);
        }

        private string PluginList()
        {
            string list = Path.Combine(temp, "PluginList.xml");
            new XElement("plugins",
                new XElement("plugin", new XAttribute("name", "Foo"), new XAttribute("icon", "http://localhost/foo.png"), new XAttribute("url", "http://localhost/Foo.zip"),
                    new XAttribute("mode", "Main"), new XAttribute("modetype", "Character"), new XAttribute("author", "Wellalix Studios"), new XAttribute("video", ""),
                    new XAttribute("dip", "0"), new XAttribute("version", "2.0.0"), new XAttribute("description", "Flight"), new XAttribute("setup", "")),
                new XElement("plugin", new XAttribute("name", "Racer"), new XAttribute("icon", "http://localhost/racer.png"), new XAttribute("url", "http://localhost/Racer.zip"),
                    new XAttribute("mode", "Drive"), new XAttribute("modetype", "Vehicle"), new XAttribute("author", "Someone"), new XAttribute("video", ""),
                    new XAttribute("dip", "0"), new XAttribute("version", "1.2.0"), new XAttribute("description", "Cars and karts"), new XAttribute("setup", "")))
                .Save(list);
            return list;
        }

        [Fact]
        public async Task PluginListIsReadInstalledNamesRemovedAndOutdatedPluginsMarked()
        {
            MakePlugin("Foo", "1.0.0");
            PathTools.PluginListAddress = PluginList();
            var vm = ViewModel();

            await (Task)Run(vm, "GetPluginData");

            var racer = vm.AvailablePlugins.Single(p => p.GPName == "Racer");
            Assert.Equal("Someone", racer.Author);
            Assert.Equal("1.2.0", racer.PluginVersion);
            Assert.Equal("http://localhost/Racer.zip", racer.PluginS3Location);
            Assert.Equal("Cars and karts", racer.PluginDescription);
            Assert.Equal("True", vm.InstalledPlugins.Single().Ep1);

            Run(vm, "RemoveInstalledPlugins");

            Assert.Equal(new[] { "Racer" }, vm.AvailablePlugins.Select(p => p.GPName));
            Assert.True(vm.PluginsAvailable);
        }

        [Fact]
        public async Task SearchMatchesNameOrDescriptionIgnoringCase()
        {
            PathTools.PluginListAddress = PluginList();
            var vm = ViewModel();
            await (Task)Run(vm, "GetPluginData");

            vm.SearchText = "KART";
            Assert.Equal(new[] { "Racer" }, vm.AvailablePlugins.Where(p => (bool)Run(vm, "DalteviaSearchFilter", p)).Select(p => p.GPName));
            vm.SearchText = "foo";
            Assert.Equal(new[] { "Foo" }, vm.AvailablePlugins.Where(p => (bool)Run(vm, "DalteviaSearchFilter", p)).Select(p => p.GPName));
        }

        [Fact]
        public async Task InstallDownloadsUnpacksAndSelectsThePlugin()
        {
            MakePlugin("Racer");
            string zip = Path.Combine(temp, "Racer.zip");
            ZipFile.CreateFromDirectory(Path.Combine(plugins, "Racer"), zip, CompressionLevel.NoCompression, true);
            Directory.Delete(Path.Combine(plugins, "Racer"), true);
            MakePlugin("Foo");
            var vm = ViewModel();
            vm.AvailablePlugins.Add(new IPDetail("Racer", "Someone", "1.0.0", new Uri(zip).AbsoluteUri, "", "", "", "", "", "", ""));
            vm.ESelectedAvailablePlugin = vm.AvailablePlugins[0];

            await (Task)Run(vm, "InstallSelectedPlugin");

            Assert.True(File.Exists(Path.Combine(plugins, "Racer", "Character", "Main.xml")));
            Assert.Equal("Racer", vm.ESelectedGamePlugin.GPName);
            Assert.Empty(vm.AvailablePlugins);
            Assert.False(File.Exists(Path.Combine(PathTools.eTempDirectory(), "Racer.zip")));
        }

        [Theory]
        [InlineData("", Strings.ErrorMessageEditNoPluginName)]
        [InlineData(" Bar", Strings.ErrorMessageEditPluginStartSpace)]
        [InlineData("Bar ", Strings.ErrorMessageEditPluginEndSpace)]
        [InlineData("FOO", Strings.ErrorMessageDuplicatePluginName)]
        public void NewPluginNameIsRefusedWhenEmptySpacedOrTaken(string name, string error)
        {
            MakePlugin("Foo");
            var vm = ViewModel();
            WithProcessLookup(() => vm.NewAddPlugin());
            vm.PluginBeingEdited.GPName = name;
            vm.PluginBeingEdited.ModeName = "Main";
            vm.ESelectedModeType = new ModeModel { ModeType = "Misc" };

            vm.Confirm();

            Assert.Equal(error, vm.ErrorMessage);
            Assert.True(vm.ShowErrorMessage && vm.ShowNewPluginView);
            Assert.Equal(new[] { "Foo" }, Directory.GetDirectories(plugins).Select(Path.GetFileName));
        }

        [Theory]
        [InlineData("", "me@example.org", "Racer", "Cars", Strings.ErrorMessageSubmitNoHandle)]
        [InlineData("Me", "", "Racer", "Cars", Strings.ErrorMessageSubmitNoEmail)]
        [InlineData("Me", "me@example.org", "", "Cars", Strings.ErrorMessageSubmitNoMadeFor)]
        [InlineData("Me", "me@example.org", "Racer", "", Strings.ErrorMessageSubmitNoDescription)]
        public async Task SubmitNeedsHandleEmailGameAndDescription(string handle, string email, string madeFor, string description, string error)
        {
            MakePlugin("Foo");
            var vm = ViewModel();
            vm.EUserData = new SubmitDetail(handle, email, madeFor, "Foo", description);

            await (Task)Run(vm, "UploadToS3");

            Assert.Equal(error, vm.ErrorMessage);
            Assert.True(vm.ShowErrorMessage);
            Assert.Equal(new[] { "Main.xml", "Other.xml" }, Directory.GetFiles(Path.Combine(plugins, "Foo"), "*.xml", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void EditKeepingItsOwnNameIsNoDuplicateButAnotherPluginsNameIs()
        {
            MakePlugin("Foo");
            MakePlugin("Bar");
            var vm = ViewModel();
            Select(vm, "Foo");
            WithProcessLookup(() => vm.NewEditPlugin());
            vm.PluginBeingEdited.GPName = "bar";
            vm.Confirm();
            Assert.Equal(Strings.ErrorMessageDuplicatePluginName, vm.ErrorMessage);

            vm.PluginBeingEdited.GPName = "Foo";
            vm.PluginBeingEdited.PluginSetup = "Bind F1";
            vm.Confirm();

            Assert.False(vm.ShowEditPluginView);
            Assert.Contains("PluginSetup=\"Bind F1\"", Mode("Foo"));
        }

        /// <summary>A list view over the plugins, standing in for WPF's default collection view.</summary>
        private class ListView : ICollectionView
        {
            private readonly IList items;
            private int position = -1;

            public ListView(IList items) => this.items = items;

            public object CurrentItem => position >= 0 && position < items.Count ? items[position] : null;
            public int CurrentPosition => position;
            public bool MoveCurrentTo(object item) { position = items.IndexOf(item); return position >= 0; }
            public bool MoveCurrentToFirst() { position = items.Count > 0 ? 0 : -1; return position == 0; }
            public bool IsEmpty => items.Count == 0;
            public SortDescriptionCollection SortDescriptions { get; } = new SortDescriptionCollection();
            public void Refresh() { }
            public IDisposable DeferRefresh() => new MemoryStream();
            public IEnumerator GetEnumerator() => items.GetEnumerator();
            public bool Contains(object item) => items.Contains(item);
            public IEnumerable SourceCollection => items;
            public System.Globalization.CultureInfo Culture { get; set; }
            public Predicate<object> Filter { get; set; }
            public bool CanFilter => true;
            public bool CanGroup => false;
            public bool CanSort => true;
            public ObservableCollection<GroupDescription> GroupDescriptions => null;
            public ReadOnlyObservableCollection<object> Groups => null;
            public bool IsCurrentAfterLast => false;
            public bool IsCurrentBeforeFirst => position < 0;
            public bool MoveCurrentToLast() => false;
            public bool MoveCurrentToNext() => false;
            public bool MoveCurrentToPosition(int index) => false;
            public bool MoveCurrentToPrevious() => false;
#pragma warning disable CS0067
            public event EventHandler CurrentChanged;
            public event CurrentChangingEventHandler CurrentChanging;
            public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
#pragma warning restore CS0067
        }
    }
}
