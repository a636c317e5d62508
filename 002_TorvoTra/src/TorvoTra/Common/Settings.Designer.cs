namespace TorvoTra.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// The folder the sound browser opens in; empty opens the last folder used.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MusicFolderPath {
            get {
                return ((string)(this["MusicFolderPath"]));
            }
            set {
                this["MusicFolderPath"] = value;
            }
        }

        /// <summary>
        /// The folder the voice pack browser opens in; empty opens the last folder used.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string QC_VP_FolderLocation {
            get {
                return ((string)(this["QC_VP_FolderLocation"]));
            }
            set {
                this["QC_VP_FolderLocation"] = value;
            }
        }
    }
}
