using System;
using System.IO;
using PluginManager.ECORE;
using Xunit;

namespace Daltevia.Tests
{
    /// <summary>
    /// The setup wizard's progress in the shared settings. Its view model holds WPF and System.Speech
    /// members and doesn't load under Mono. The settings path is shared with the plugin manager's
    /// tests, so both run in one collection.
    /// </summary>
    [Collection("PluginManager")]
    public class InitialSetupTests : IDisposable
    {
        private readonly string temp = Path.Combine(Path.GetTempPath(), "InitialSetupTests_" + Guid.NewGuid().ToString("N"));

        public InitialSetupTests()
        {
            Directory.CreateDirectory(temp);
            App.LocalAppPath = Path.Combine(temp, "Local");
        }

        public void Dispose() => Directory.Delete(temp, true);

        // An empty settings file is a first start: defaults are written and there is no progress to resume.
        [Fact]
        public void EmptySettingsFileMeansNoSavedProgressYet()
        {
            Directory.CreateDirectory(App.LocalAppPath);
            File.WriteAllText(App.ESettingsFilePath, string.Empty);

            var settings = new ESettings();

            Assert.Equal(string.Empty, settings.E7);
            Assert.False(settings.SetDone);
            Assert.Contains("E7=\"\"", File.ReadAllText(App.ESettingsFilePath));
        }
    }
}
