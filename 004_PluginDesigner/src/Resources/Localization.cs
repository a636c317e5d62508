namespace PluginDesigner
{
    /// <summary>The names and messages of the mode tasks (new, rename, save).</summary>
    public static class Localization
    {
        public const string DateModifiedComment = " Daltevia 2.O - GPDetails XML File.";
        public const string Duplicate_mode_found_add_mode = "A mode of that name already exists.";
        public const string Mode_name_can_not_end_with_blank_space = "A mode name cannot end with a space.";
        public const string Mode_name_can_not_start_with_blank_space = "A mode name cannot start with a space.";
        public const string NeverEditCommandsWarning = "Commands of this mode cannot be edited.";
        public const string PleaseEnterModeName = "Please enter a mode name.";
        public const string PleaseEnterModeType = "Please choose a mode type.";
        public const string RKey = "F24";
        public const string TA = ".xml";
        public const string TAPattern = "*.xml";
        public const string Temp = "Temp";
        public const string daCopyAttributeVal = "CHANGEMODE";
        public const string daDateModifiedAttName = "FirstLoaded";
        public const string daDescriptionNode = "/DalteviaXmlFile/GPDetails";
        public const string daElementName = "GPDetails";
        public const string daEntryTagName = "EAction";
        public const string daGPDIP = "DIP";
        public const string daGPEID = "EID";
        public const string daGPEp1 = "Ep1";
        public const string daGPEp2 = "Ep2";
        public const string daGPEp3 = "Ep3";
        public const string daGPEp4 = "Ep4";
        public const string daGPEp5 = "Ep5";
        public const string daGPIconNameTA = "GPIcon";
        public const string daGPLinkedTo = "LinkedTo";
        public const string daGPPluginDescription = "PluginDescription";
        public const string daGPPluginSetup = "PluginSetup";
        public const string daGPPluginVersion = "PluginVersion";
        public const string daGPVideo = "GPVideo";
        public const string daNameAttName = "ModeName";
        public const string daPathAttributeName = "EType";
        public const string daRootElementName = "DalteviaXmlFile";
        public const string daTypeAttName = "ModeType";
        public const string daValueAttributeName = "EValue";
        public const string gpAttributeName = "GPName";
    }
}
