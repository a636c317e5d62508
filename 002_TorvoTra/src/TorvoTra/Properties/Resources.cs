namespace TorvoTra.Properties {

    /// <summary>
    ///   The command list PDF's texts and colours, and the licence screen's request fields, answers and messages.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DalteviaInterface.src.TorvoTra.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string DefaultCategoryName => ResourceManager.GetString("DefaultCategoryName", Culture);

        internal static string CatName02 => ResourceManager.GetString("CatName02", Culture);

        internal static string CatName03 => ResourceManager.GetString("CatName03", Culture);

        internal static string CatName04 => ResourceManager.GetString("CatName04", Culture);

        internal static string CatName05 => ResourceManager.GetString("CatName05", Culture);

        internal static string CatName06 => ResourceManager.GetString("CatName06", Culture);

        internal static string CatName08 => ResourceManager.GetString("CatName08", Culture);

        internal static string CatName09 => ResourceManager.GetString("CatName09", Culture);

        internal static string CatName10 => ResourceManager.GetString("CatName10", Culture);

        internal static string CatName11 => ResourceManager.GetString("CatName11", Culture);

        internal static string CatName12 => ResourceManager.GetString("CatName12", Culture);

        internal static string CatName13 => ResourceManager.GetString("CatName13", Culture);

        internal static string CatName14 => ResourceManager.GetString("CatName14", Culture);

        internal static string CatName15 => ResourceManager.GetString("CatName15", Culture);

        internal static string CatName16 => ResourceManager.GetString("CatName16", Culture);

        internal static string CatName17 => ResourceManager.GetString("CatName17", Culture);

        internal static string CatName18 => ResourceManager.GetString("CatName18", Culture);

        internal static string CatName19 => ResourceManager.GetString("CatName19", Culture);

        internal static string CatName20 => ResourceManager.GetString("CatName20", Culture);

        internal static string CatName21 => ResourceManager.GetString("CatName21", Culture);

        internal static string CatColor19 => ResourceManager.GetString("CatColor19", Culture);

        internal static string CatColor20 => ResourceManager.GetString("CatColor20", Culture);

        internal static string CatColor21 => ResourceManager.GetString("CatColor21", Culture);

        internal static string HeaderCellBackground => ResourceManager.GetString("HeaderCellBackground", Culture);

        internal static string HeaderSpokenCommand => ResourceManager.GetString("HeaderSpokenCommand", Culture);

        internal static string HeaderDescription => ResourceManager.GetString("HeaderDescription", Culture);

        internal static string HeaderNotes => ResourceManager.GetString("HeaderNotes", Culture);

        internal static string ModeCharacter => ResourceManager.GetString("ModeCharacter", Culture);

        internal static string ModeVehicle => ResourceManager.GetString("ModeVehicle", Culture);

        internal static string ModeInterface => ResourceManager.GetString("ModeInterface", Culture);

        internal static string ModeMisc => ResourceManager.GetString("ModeMisc", Culture);

        internal static string OpenFileDialogTitle => ResourceManager.GetString("OpenFileDialogTitle", Culture);

        internal static string OpenFileDefaultExt => ResourceManager.GetString("OpenFileDefaultExt", Culture);

        internal static string OpenFileFilter => ResourceManager.GetString("OpenFileFilter", Culture);

        internal static string Daltevia074 => ResourceManager.GetString("Daltevia074", Culture);

        internal static string Daltevia076 => ResourceManager.GetString("Daltevia076", Culture);

        internal static string Daltevia077 => ResourceManager.GetString("Daltevia077", Culture);

        internal static string Daltevia078 => ResourceManager.GetString("Daltevia078", Culture);

        internal static string Daltevia079 => ResourceManager.GetString("Daltevia079", Culture);

        internal static string Daltevia080 => ResourceManager.GetString("Daltevia080", Culture);

        internal static string Daltevia081 => ResourceManager.GetString("Daltevia081", Culture);

        internal static string Daltevia082 => ResourceManager.GetString("Daltevia082", Culture);

        internal static string Daltevia083 => ResourceManager.GetString("Daltevia083", Culture);

        internal static string Daltevia084 => ResourceManager.GetString("Daltevia084", Culture);

        internal static string Daltevia085 => ResourceManager.GetString("Daltevia085", Culture);

        internal static string Daltevia086 => ResourceManager.GetString("Daltevia086", Culture);

        internal static string Daltevia087 => ResourceManager.GetString("Daltevia087", Culture);

        internal static string Daltevia088 => ResourceManager.GetString("Daltevia088", Culture);

        internal static string Daltevia089 => ResourceManager.GetString("Daltevia089", Culture);

        internal static string Daltevia090 => ResourceManager.GetString("Daltevia090", Culture);

        internal static string Daltevia091 => ResourceManager.GetString("Daltevia091", Culture);

        internal static string Daltevia094 => ResourceManager.GetString("Daltevia094", Culture);

        internal static string Daltevia095 => ResourceManager.GetString("Daltevia095", Culture);

        internal static string Daltevia096 => ResourceManager.GetString("Daltevia096", Culture);

        internal static string Daltevia097 => ResourceManager.GetString("Daltevia097", Culture);

        internal static string Daltevia098 => ResourceManager.GetString("Daltevia098", Culture);

        internal static string Daltevia099 => ResourceManager.GetString("Daltevia099", Culture);

        internal static string Daltevia100 => ResourceManager.GetString("Daltevia100", Culture);

        internal static string Daltevia101 => ResourceManager.GetString("Daltevia101", Culture);

        internal static string Daltevia102 => ResourceManager.GetString("Daltevia102", Culture);
    }
}
