using System.IO;
using PluginManager.ECORE;

namespace PluginManager
{
    /// <summary>
    /// The plugin manager's texts and names: help, error and progress texts for the screens, the
    /// XML names of the plugin files, the plugin list and the submit file, and the names the
    /// start-up scan uses.
    /// </summary>
    public static class Strings
    {
        // Help texts
        public const string HelpContentDefault = "Use the buttons above to edit, duplicate, delete, import, export or submit the selected plugin, or to get new plugins.";
        public const string HelpContentStartup = "Welcome to the Plugin Manager. Your installed plugins are listed on the left; select one to see its details.";
        public const string HelpContentNoPluginSelected = "Select a plugin in the list first.";
        public const string HelpContentSubmitWGIPlugin = "This plugin came from the plugin library and cannot be submitted.";
        public const string HelpContentSubmitInProgramPlugin = "The built-in Daltevia plugin cannot be submitted.";
        public const string HelpContentSubmitPlugin = "Enter your handle, your email, the game the plugin is made for and a description, then submit.";
        public const string HelpContentNoPluginInstall = "There are no new plugins to install: every available plugin is already installed.";
        public const string HelpContentEditWGIPlugin = "This plugin came from the plugin library and cannot be edited. Duplicate it to make your own copy.";
        public const string HelpContentEditInProgramPlugin = "The built-in Daltevia plugin cannot be edited.";
        public const string HelpContentEditPlugin = "Change the name, the icon, the description or the setup notes, then confirm.";
        public const string HelpContentAddPlugin = "Enter a name, choose a mode type and name the first mode of the new plugin, then confirm.";
        public const string HelpContentDupeInProgramPlugin = "The built-in Daltevia plugin cannot be duplicated.";
        public const string HelpContentDelInProgramPlugin = "The built-in Daltevia plugin cannot be deleted.";
        public const string HelpContentImportPlugin = "Tick the box, then browse for the plugin file (.dat) to import.";
        public const string HelpContentImportPluginError = "That file is not a plugin file. Choose a .dat plugin file.";
        public const string HelpContentExportInProgramPlugin = "Library plugins and the built-in Daltevia plugin cannot be exported.";
        public const string HelpContentExportPluginVIP = "Exporting plugins is not available with your licence.";
        public const string HelpContentCancelPlugin = "Nothing was changed.";
        public const string HelpContentEliteKeyboard = "The keyboard binds folder of the plugin is open.";
        public const string HelpContentCopyPluginCmds = "The command list of the plugin was saved on your desktop.";

        // Error texts
        public const string ErrorMessageEditNoPluginName = "Please enter a plugin name.";
        public const string ErrorMessageEditPluginStartSpace = "The plugin name cannot start with a space.";
        public const string ErrorMessageEditPluginEndSpace = "The plugin name cannot end with a space.";
        public const string ErrorMessageEditModeStartSpace = "The mode name cannot start with a space.";
        public const string ErrorMessageEditModeEndSpace = "The mode name cannot end with a space.";
        public const string ErrorMessageDuplicatePluginName = "A plugin with that name is already installed.";
        public const string ErrorMessageNoTypeSelected = "Please choose a mode type.";
        public const string ErrorMessageNoModeName = "Please enter a mode name.";
        public const string ErrorMessageExportPluginName = "A file with that name already exists. Choose another name.";
        public const string ErrorMessageImportPluginName = "A plugin with that name is already installed.";
        public const string ErrorMessageDirDoesNotExist = "The plugin folder does not exist.";
        public const string ErrorMessagePluginDownloadExists = "This plugin has already been packed for submission on this computer.";
        public const string ErrorMessagePluginUploadExists = "A plugin with this name has already been submitted.";
        public const string ErrorMessageSubmitNoHandle = "Please enter your handle.";
        public const string ErrorMessageSubmitNoEmail = "Please enter your email.";
        public const string ErrorMessageSubmitNoMadeFor = "Please enter the game the plugin is made for.";
        public const string ErrorMessageSubmitNoDescription = "Please enter a description.";
        public const string UploadErrorTitle = "Upload error";
        public const string ApptoOpenError = "Program already open";
        public const string AppNameUMME = "Daltevia Active is running and has been closed.";
        public const string AppNameUM = "Daltevia is running and has been closed.";
        public const string CloseAppBeforeChanges = "Close Daltevia Active before changing plugins.";
        public const string CloseDalteviaBeforeChanges = "Close Daltevia before changing plugins.";

        // Progress texts
        public const string ProgressMessageInstall1 = "Connecting to the plugin library...";
        public const string ProgressMessageInstall2 = "Downloading the plugin...";
        public const string ProgressMessageInstall3 = "Unpacking the plugin...";
        public const string ProgressMessageInstall4 = "Cleaning up...";
        public const string ProgressMessageInstall5 = "The plugin is installed.";
        public const string ProgressMessageUpdate1 = "Removing the old version...";
        public const string ProgressMessageUpdate2 = "Unpacking the new version...";
        public const string ProgressMessageUpdate3 = "The plugin is up to date.";
        public const string ProgressMessageSubmit2 = "Preparing the plugin...";
        public const string ProgressMessageSubmit3 = "Packing the plugin...";
        public const string ProgressMessageSubmit4 = "Uploading the plugin...";
        public const string ProgressMessageSubmit5 = "The plugin is submitted. Thank you!";

        // Mode XML of a plugin (the designer writes it, Daltevia reads it)
        public const string XMLNodeGeneral = "DalteviaXmlFile";
        public const string XMLNodeModeName = "GPDetails";
        public const string XMLNodeGeneralXPath = XMLNodeGeneral + "/" + XMLNodeModeName;
        public const string XMLNodePageName = "ECommand";
        public const string XMLNodeSubName = "EAction";
        public const string XMLAttributeName = "GPName";
        public const string XMLAttributeIcon = "GPIcon";
        public const string XMLAttributeMode = "ModeName";
        public const string XMLAttributeModeType = "ModeType";
        public const string ePluginInstalled = "FirstLoaded";
        public const string ePluginInstallData = "LinkedTo";
        public const string XMLAttributeVideo = "GPVideo";
        public const string XMLAttributeDIP = "DIP";
        public const string XMLAttributeAuthor = "EID";
        public const string XMLAttributeVersion = "PluginVersion";
        public const string XMLAttributeDescription = "PluginDescription";
        public const string XMLAttributeSetup = "PluginSetup";
        public const string XMLAttributeEp1 = "Ep1";
        public const string XMLAttributeEp2 = "Ep2";
        public const string XMLAttributeEp3 = "Ep3";
        public const string XMLAttributeEp4 = "Ep4";
        public const string XMLAttributeEp5 = "Ep5";
        public const string XMLAttributeImage = "RevMp3";
        public const string XMLAttributeType = "EType";
        public const string XMLAttributeFile = "EValue";
        public const string XMLElementClickFile = "MP3FILE";
        public const string XMLElementMacroFile = "LOADPLUGIN";

        // Submit file
        public const string eXMLSubmitNodeName = "PluginSubmission";
        public const string eXMLSubmitSubName = "Details";
        public const string eXMLSubmitAttributeName1 = "Handle";
        public const string eXMLSubmitAttributeName2 = "Email";
        public const string eXMLSubmitAttributeName3 = "PluginName";
        public const string eXMLSubmitAttributeName4 = "MadeFor";
        public const string eXMLSubmitAttributeName5 = "Description";

        // Plugin list (the same list Daltevia reads)
        public const string ePluginListDetailNode = "plugin";
        public const string ePluginListDetailNodeAttribute1 = "name";
        public const string ePluginListDetailNodeAttribute2 = "icon";
        public const string ePluginListDetailNodeAttribute3 = "url";
        public const string ePluginListDetailNodeAttribute4 = "mode";
        public const string ePluginListDetailNodeAttribute5 = "modetype";
        public const string ePluginListDetailNodeAttribute6 = "author";
        public const string ePluginListDetailNodeAttribute7 = "video";
        public const string ePluginListDetailNodeAttribute8 = "dip";
        public const string ePluginListDetailNodeAttribute9 = "version";
        public const string ePluginListDetailNodeAttribute10 = "description";
        public const string ePluginListDetailNodeAttribute11 = "setup";

        // Other names
        public const string Stringtrue = "True";
        public const string StringFalse = "False";
        public const string CustomPluginsDummyEID = "WGI";
        public const string WellalixStudios = "Wellalix Studios";
        public const string PluginAuthorName = "Custom";
        public const string MessageIDDelKeyProgram = "Daltevia";
        public const string MessageIDCmdListFile = "CmdListFile";
        public const string LicenseStatusVIP = "VIP";
        public const string EliteXMLDirName = "KeyboardBinds";
        public const string EliteOpenFolder = "explorer.exe";
        public const string EditIconExtension = ".png";
        public const string ConvertedImageExtension = ".png";
        public const string ImageFileFilter = "Image files|*.jpg;*.png";
        public const string ImportInvalidExtension = ".xml";
        public const string AWSBucket = "sample-app-bucket";
        public const string DefaultPluginVersion = "1.0.0";
        public const string CmdListDescriptionHeader = "Description:";
        public const string CmdListSetupHeader = "Setup:";
        public const string CmdListFileExt = ".txt";
        public const string ToggleServiceName = "Daltevia Active";
        public const string DalteviaServiceName = "Daltevia Interface";

        // Start-up: folders, the built-in plugin's record and the plugin scan
        public static string GamePath() => Path.Combine(ECORE.App.LocalAppPath, "Daltevia_Plugin");
        public static string DataPath() => ECORE.App.LocalAppPath;
        public static string CoreId() => MessageIDDelKeyProgram;
        public static string CoreFolder() => CoreId() + EditIconExtension;
        public static string CoreName() => MessageIDDelKeyProgram;
        public static string CoreTag() => "Standard";
        public static string CoreUpdate() => WellalixStudios;
        public static string CoreReleaseDate() => DefaultPluginVersion;
        public static string CoreLanguage() => "The commands built into Daltevia.";
        public static string CoreRequirements() => "Nothing to set up.";
        public static string ModFilePattern() => "*.xml";
        public static string FirstModMarker() => "Character";
        public static string SecondModMarker() => "Vehicle";
        public static string ThirdModMarker() => "Interface";
        public static string TrueValue() => Stringtrue;
        public static string AttrId() => XMLAttributeName;
        public static string AttrPath() => XMLAttributeIcon;
        public static string AttrName() => XMLAttributeMode;
        public static string AttrVersion() => XMLAttributeModeType;
        public static string AttrHomepage() => ePluginInstallData;
        public static string AttrCloudPath() => XMLAttributeVideo;
        public static string AttrSize() => XMLAttributeDIP;
        public static string AttrUpdate() => XMLAttributeAuthor;
        public static string AttrReleaseDate() => XMLAttributeVersion;
        public static string AttrLanguage() => XMLAttributeDescription;
        public static string AttrRequirements() => XMLAttributeSetup;
        public static string AttrLastModified() => XMLAttributeEp1;
        public static string AttrAdditionalInfo() => XMLAttributeEp2;
        public static string AttrGuide() => XMLAttributeEp3;
        public static string AttrMD5() => XMLAttributeEp4;
        public static string AttrInstalleds() => XMLAttributeEp5;
        public static string AttrInstalled() => ePluginInstalled;
        public static string WmiQuery() => "SELECT Caption FROM Win32_OperatingSystem";
        public static string WmiProperty() => "Caption";
        public static string InstallerFile() => "InitialSetup.exe";
        public static string MaintenanceFile() => "DalteviaUpdater.exe";
        public static string ConfigErrorTitle() => "Configuration error";
    }
}
