namespace TorvoTra
{
    /// <summary>
    /// The licence screen's reports, through the program's error helper, and the folder of its sounds.
    /// </summary>
    static class GlobalLogger
    {
        public static string InstalledPath() => FolderHelper.GetCommandDestFolder();

        public static void GotoSupportSite() => DalteviaMain.Errors.GotoSupportSite();

        public static void GeneralError(string daMessage, string daRef) => DalteviaMain.Errors.GeneralError(daMessage, daRef);

        public static void WebsiteError(string daPath) => DalteviaMain.Errors.WebsiteError(daPath);

        public static void Mp3PlaybackError() => DalteviaMain.Errors.Mp3PlaybackError();

        public static void CantFindMp3Error(string daValue) => DalteviaMain.Errors.CantFindMp3Error(daValue);
    }
}
