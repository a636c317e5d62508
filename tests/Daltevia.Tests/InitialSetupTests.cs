using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using InitialSetup.Resources;
using PluginManager.ECORE;
using Xunit;

namespace Daltevia.Tests
{
    /// <summary>
    /// The setup wizard's progress in the shared settings and its training record. Its view model
    /// holds WPF and System.Speech members and doesn't load under Mono. The settings path is shared
    /// with the plugin manager's tests, so both run in one collection.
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

        // The wizard keeps its training progress in E7 and resumes from it on the next start (saving
        // calls a WPF message box on failure, so under Mono the saved attribute is written here).
        [Fact]
        public void TrainingProgressSavedInE7IsReadBackOnTheNextStart()
        {
            new ESettings();
            File.WriteAllText(App.ESettingsFilePath, File.ReadAllText(App.ESettingsFilePath).Replace("E7=\"\"", "E7=\"57\""));

            Assert.Equal(57, Convert.ToInt32(new ESettings().E7));
        }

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

        // The finished training is appended to the shared document as one element named by Translation,
        // re-indented with its tab, and must read back whole.
        [Fact]
        public void TrainingRecordBuiltFromTranslationNamesReadsBackWhole()
        {
            var names = new[]
            {
                Translation.attr_uuid, Translation.attr_datetime, Translation.attr_train_time, Translation.attr_repeats,
                Translation.attr_score, Translation.attr_uses_louder_voice, Translation.attr_uses_background_noise,
                Translation.attr_user_name, Translation.attr_setup_version, Translation.attr_mic_input_device
            };
            var stamp = DateTime.UtcNow.ToString(Translation.date_format);
            var doc = new XmlDocument();
            doc.LoadXml("<training><setup uuid=\"earlier\" /></training>");
            var record = doc.CreateElement(Translation.setup_file);
            foreach (var name in names)
            {
                record.SetAttribute(name, name == Translation.attr_datetime ? stamp : name);
            }
            doc.DocumentElement.AppendChild(record);
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(new StringWriter(text), new XmlWriterSettings { Indent = true, IndentChars = Translation.tab }))
            {
                doc.WriteTo(writer);
            }

            var back = new XmlDocument();
            back.LoadXml(text.ToString());
            var read = (XmlElement)back.DocumentElement.LastChild;
            Assert.Equal(2, back.DocumentElement.ChildNodes.Count);
            Assert.Equal(Translation.setup_file, read.Name);
            Assert.Equal(names, read.Attributes.Cast<XmlAttribute>().Select(a => a.Name));
            DateTime.ParseExact(read.GetAttribute(Translation.attr_datetime), Translation.date_format, CultureInfo.InvariantCulture);
        }
    }
}
