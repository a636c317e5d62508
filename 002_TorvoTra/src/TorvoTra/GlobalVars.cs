using TorvoTra.Helpers;

namespace TorvoTra
{
    /// <summary>
    /// The error helper and the folder that plugin icons are relative to, as DataService names them.
    /// </summary>
    static class GlobalVars
    {
        public static ErrorHelper ErrorHandler => DalteviaMain.Errors;

        public static string WorkingPath => Strings.RootFolder();
    }
}
