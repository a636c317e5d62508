using System.Configuration;

namespace PluginDesigner.Properties
{
    /// <summary>The designer's own settings: its window place and the mouse recording sounds.</summary>
    internal sealed partial class Settings
    {
        [UserScopedSetting, DefaultSettingValue("100,100")]
        public string LastDesignerPos { get => (string)this[nameof(LastDesignerPos)]; set => this[nameof(LastDesignerPos)] = value; }

        [UserScopedSetting, DefaultSettingValue("720,1210")]
        public string LastDesignerSize { get => (string)this[nameof(LastDesignerSize)]; set => this[nameof(LastDesignerSize)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public string LastMonitorCount { get => (string)this[nameof(LastMonitorCount)]; set => this[nameof(LastMonitorCount)] = value; }

        [ApplicationScopedSetting, DefaultSettingValue("MousePoint.mp3")]
        public string PaManager => (string)this[nameof(PaManager)];

        [ApplicationScopedSetting, DefaultSettingValue("MouseDrag.mp3")]
        public string PaDrag => (string)this[nameof(PaDrag)];

        [ApplicationScopedSetting, DefaultSettingValue("MouseCancel.mp3")]
        public string PaCan => (string)this[nameof(PaCan)];

        [ApplicationScopedSetting, DefaultSettingValue("MouseAdd.mp3")]
        public string PaAdic => (string)this[nameof(PaAdic)];

        [ApplicationScopedSetting, DefaultSettingValue("MouseDone.mp3")]
        public string PaDone => (string)this[nameof(PaDone)];

        public void SaveExtraSettings() => Save();
    }
}
