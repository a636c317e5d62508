using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PluginManager.ECORE;
using Xunit;

namespace Daltevia.Tests
{
    public class PluginManagerTests : IDisposable
    {
        private readonly string temp = Path.Combine(Path.GetTempPath(), "PluginManagerTests_" + Guid.NewGuid().ToString("N"));

        public PluginManagerTests()
        {
            Directory.CreateDirectory(temp);
            App.LocalAppPath = Path.Combine(temp, "Local");
        }

        public void Dispose() => Directory.Delete(temp, true);

        [Fact]
        public void StartCreatesSettingsWithDefaultsAndReadsThemBack()
        {
            var settings = new ESettings();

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
    }
}
