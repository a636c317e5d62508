using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using DalteviaUpdater.Helpers;
using DalteviaUpdater.Models;
using DalteviaUpdater.Services;
using DalteviaUpdater.ViewModels;
using PluginManager.ECORE;
using SimpleWPF.Dialog;
using Xunit;

namespace Daltevia.Tests
{
    /// <summary>
    /// The updater's start decision and plugin file migration, through its view model and DataService.
    /// DasCore is static, so the tests of this class run one after another.
    /// </summary>
    public class DalteviaUpdaterTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "DalteviaUpdaterTests_" + Guid.NewGuid().ToString("N"));
        private readonly string plugins;
        private readonly List<string> dialogs = new List<string>();

        public DalteviaUpdaterTests()
        {
            plugins = Path.Combine(root, "Plugins") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(plugins);
            var errors = (ErrorHelper)FormatterServices.GetUninitializedObject(typeof(ErrorHelper));
            errors._dialogService = new DialogRecorder(dialogs);
            SetCore("SetError", errors);
            SetCore("daGamePluginFolderDir", plugins);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void StartWithEulaNotAccepted_ShowsLicenceAndLeavesPluginsAlone()
        {
            string file = WritePlugin("MyGame", "");
            SetCore("ESet", Settings(eulaAccepted: false));

            var vm = new DalteviaUpdaterViewModel();

            Assert.True(vm.ShowEULAView);
            Assert.False(vm.ShowEULAButton);
            Assert.False(vm.ShowStartupView);
            Assert.DoesNotContain("HasCBB", File.ReadAllText(file));
        }

        [Fact]
        public void ConformXMLs_RewritesPluginWhoseFirstCommandLacksHasCBB()
        {
            string file = WritePlugin("MyGame", "");
            // A malformed plugin file beside it is passed over and left as it is.
            string broken = Path.Combine(plugins, "Broken.xml");
            File.WriteAllText(broken, "<EAGP><GamePluginDetails GPName=\"Broken\"></EAGP>");

            ConformXMLs();

            Assert.Equal("<EAGP><GamePluginDetails GPName=\"Broken\"></EAGP>", File.ReadAllText(broken));
            var doc = new XmlDocument();
            doc.Load(file);
            var command = (XmlElement)doc.DocumentElement.SelectSingleNode("Command");
            Assert.Equal("fire", command.GetAttribute("SpknCmd"));
            Assert.Equal("False", command.GetAttribute("HasCBB"));
            foreach (string name in new[] { "XBoxButton", "Joy1Button", "Joy2Button", "BtnType" })
            {
                Assert.True(command.HasAttribute(name), name);
            }
            var action = (XmlElement)command.SelectSingleNode("Action");
            Assert.Equal("Space", action.GetAttribute("EValue"));
            Assert.Equal("250", action.GetAttribute("EHold"));
            var details = (XmlElement)doc.DocumentElement.SelectSingleNode("GamePluginDetails");
            Assert.Equal(Path.Combine("MyGame", "icon.png"), details.GetAttribute("GPIcon"));
        }

        [Fact]
        public void ConformXMLs_LeavesAlreadyMigratedPluginUntouched()
        {
            string file = WritePlugin("MyGame", " HasCBB=\"True\" XBoxButton=\"A\" Joy1Button=\"\" Joy2Button=\"\" BtnType=\"XBox\"");
            string before = File.ReadAllText(file);
            File.SetLastWriteTimeUtc(file, new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc));

            ConformXMLs();

            Assert.Equal(before, File.ReadAllText(file));
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc), File.GetLastWriteTimeUtc(file));
        }

        [Fact]
        public void DataService_SaveXml_KeepsWhatLoadDaXmlRead()
        {
            string file = WritePlugin("MyGame", " HasCBB=\"True\" XBoxButton=\"A\" Joy1Button=\"3\" Joy2Button=\"\" BtnType=\"XBox\"");
            var data = new DataService();

            data.LoadDaXML(file);
            var details = new ObservableCollection<GPDetail>(data.GetGPDetails());
            var commands = new ObservableCollection<ECommand>(data.GetECommands());
            data.SaveXml(details, commands);
            data.LoadDaXML(file);
            GPDetail detail = data.GetGPDetails().Single();
            ECommand command = data.GetECommands().Single();

            Assert.Equal("MyGame", detail.GPName);
            Assert.Equal(Path.Combine(plugins, "MyGame", "icon.png"), detail.GPIcon);
            Assert.True(detail.FirstLoaded);
            Assert.Equal("fire", command.SpknCmd);
            Assert.True(command.HasCBB);
            Assert.Equal("A", command.XBoxButton);
            Assert.Equal("3", command.Joy1Button);
            Assert.Equal("XBox", command.BtnType);
            ECommand.EAction action = command.ActionList.Single();
            Assert.Equal("Space", action.EValue);
            Assert.Equal(250, action.EHold);
            Assert.Equal(2, action.ERepeat);
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// The migration that the start runs before the update check. The check itself can't run under
        /// Mono (it opens the sound output and saves the settings through WPF), so the migration is
        /// called on a view model made on the licence path, which starts nothing.
        /// </summary>
        private void ConformXMLs()
        {
            SetCore("ESet", Settings(eulaAccepted: false));
            var vm = new DalteviaUpdaterViewModel();
            typeof(DalteviaUpdaterViewModel).GetMethod("ConformXMLs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null);
            Assert.Empty(dialogs);
        }

        private string WritePlugin(string name, string commandExtra)
        {
            string dir = Path.Combine(plugins, name);
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name + ".xml");
            File.WriteAllText(file,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<EAGP>\n  <!--plugin-->\n" +
                "  <GamePluginDetails GPName=\"" + name + "\" GPIcon=\"icon.png\" ModeName=\"Standard\" ModeType=\"Standard\" FirstLoaded=\"True\" LinkedTo=\"\" GPVideo=\"\" DIP=\"\" EID=\"E1\" PluginVersion=\"1.0\" PluginDescription=\"A game\" PluginSetup=\"\" Ep1=\"\" Ep2=\"\" Ep3=\"\" Ep4=\"\" Ep5=\"\" />\n" +
                "  <Command SpknCmd=\"fire\" Cat=\"Combat\" SimCmd=\"False\" Partof=\"\" HasSimCmds=\"False\" HasRevCmd=\"False\" IsOppositeCmd=\"False\" RevCmd=\"\" RevMp3=\"\" HasChangeMode=\"False\" ModeToChangeTo=\"\" HasRevAction=\"False\" Descrip=\"Fires\" CritNotes=\"\"" + commandExtra + ">\n" +
                "    <Action EType=\"Key\" EValue=\"Space\" EHold=\"250\" ERepeat=\"2\" KeyLock=\"\" Flag1=\"\" Flag2=\"\" />\n" +
                "  </Command>\n</EAGP>\n");
            return file;
        }

        /// <summary>Settings as loaded from a file, without reading or writing the real one.</summary>
        private static ESettings Settings(bool eulaAccepted)
        {
            var settings = (ESettings)FormatterServices.GetUninitializedObject(typeof(ESettings));
            settings.EULAAccepted = eulaAccepted;
            return settings;
        }

        private static void SetCore(string field, object value)
        {
            typeof(DataService).Assembly.GetType("DalteviaUpdater.ECORE.DasCore").GetField(field).SetValue(null, value);
        }

        private class DialogRecorder : IDialogService
        {
            private readonly List<string> titles;

            public DialogRecorder(List<string> titles)
            {
                this.titles = titles;
            }

            public T OpenDialog<T>(DialogViewModelBase<T> viewModel)
            {
                lock (titles)
                {
                    titles.Add(viewModel.Title);
                }
                return default(T);
            }
        }
    }
}
