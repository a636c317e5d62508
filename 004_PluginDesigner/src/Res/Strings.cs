namespace PluginDesigner.Res
{
    /// <summary>
    /// The element and attribute names of the plugin and mode XML (the names 002 and 005 read),
    /// with the titles and filters of the file dialogs.
    /// </summary>
    public static class Strings
    {
        public static string RootElement() => "DalteviaXmlFile";
        public static string RootComment() => " Daltevia 2.O - GPDetails XML File.";
        public static string TempRootElement() => "DalteviaTempCommands";
        public static string GamepadElement() => "GPDetails";
        public static string ECommandElement() => "ECommand";
        public static string EActionElement() => "EAction";
        public static string GPNameAttribute() => "GPName";
        public static string GPIconAttribute() => "GPIcon";
        public static string ModeNameAttribute() => "ModeName";
        public static string ModeTypeAttribute() => "ModeType";
        public static string FirstLoadedAttribute() => "FirstLoaded";
        public static string LinkedToAttribute() => "LinkedTo";
        public static string GPVideoAttribute() => "GPVideo";
        public static string DIPAttribute() => "DIP";
        public static string EIDAttribute() => "EID";
        public static string PluginVersionAttribute() => "PluginVersion";
        public static string PluginDescriptionAttribute() => "PluginDescription";
        public static string PluginSetupAttribute() => "PluginSetup";
        public static string Ep1Attribute() => "Ep1";
        public static string Ep2Attribute() => "Ep2";
        public static string Ep3Attribute() => "Ep3";
        public static string Ep4Attribute() => "Ep4";
        public static string Ep5Attribute() => "Ep5";
        public static string SpknCmdAttribute() => "SpknCmd";
        public static string CatAttribute() => "Cat";
        public static string SimCmdAttribute() => "SimCmd";
        public static string PartofAttribute() => "Partof";
        public static string HasSimCmdsAttribute() => "HasSimCmds";
        public static string HasRevCmdAttribute() => "HasRevCmd";
        public static string IsOppositeCmdAttribute() => "IsOppositeCmd";
        public static string RevCmdAttribute() => "RevCmd";
        public static string RevMp3Attribute() => "RevMp3";
        public static string HasChangeModeAttribute() => "HasChangeMode";
        public static string ModeToChangeToAttribute() => "ModeToChangeTo";
        public static string HasRevActionAttribute() => "HasRevAction";
        public static string DescripAttribute() => "Descrip";
        public static string CritNotesAttribute() => "CritNotes";
        public static string HasCBBAttribute() => "HasCBB";
        public static string XBoxButtonAttribute() => "XBoxButton";
        public static string Joy1ButtonAttribute() => "Joy1Button";
        public static string Joy2ButtonAttribute() => "Joy2Button";
        public static string BtnTypeAttribute() => "BtnType";
        public static string ETypeAttribute() => "EType";
        public static string EValueAttribute() => "EValue";
        public static string EHoldAttribute() => "EHold";
        public static string ERepeatAttribute() => "ERepeat";
        public static string KeyLockAttribute() => "KeyLock";
        public static string Flag1Attribute() => "Flag1";
        public static string Flag2Attribute() => "Flag2";
        public static string EmptyValue() => "";
        public static string CatNameProperty() => "CatName";
        public static string CopyCmdFile() => "CopyCmd.xml";
        public static string CopyCmdMissing() => "The command to copy was not found: ";
        public static string SaveFailed() => "The file could not be saved: ";
        public static string TransferName() => "Transfer";
        public static string TransferIcon() => "Transfer.png";
        public static string TransferModeName() => "Transfer";
        public static string TransferModeType() => "Misc";
        public static string TransferFirstLoaded() => "True";
        public static string TransferVersion() => "1.0";
        public static string TransferDescription() => "Commands sent from the plugin designer";
        public static string TransferSetup() => "";
        public static string ExportTitle() => "Export command set";
        public static string ImportTitle() => "Import command set";
        public static string PluginFilter() => "Command set (*.zip)|*.zip";
        public static string ImportDefaultExt() => ".zip";
        public static string AppInitialDirectory() => System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
        public static string AppTitle() => "Choose the application to load";
        public static string AppDefaultExt() => ".exe";
        public static string AppFilter() => "Applications and shortcuts (*.exe;*.lnk;*.url)|*.exe;*.lnk;*.url|All files (*.*)|*.*";
        public static string ImageTitle() => "Choose the plugin icon";
        public static string ImageFilter() => "Images (*.png;*.jpg;*.jpeg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp";
        public static string Mp3Title() => "Choose a sound file";
        public static string Mp3DefaultExt() => ".mp3";
        public static string Mp3Filter() => "Audio files (*.mp3;*.wav;*.wma;*.m4a;*.aac)|*.mp3;*.wav;*.wma;*.m4a;*.aac|All files (*.*)|*.*";
    }
}
