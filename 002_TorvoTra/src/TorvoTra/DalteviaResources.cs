namespace TorvoTra
{
    /// <summary>
    /// Where the first licence activation is sent and where its sound lies. The files name no
    /// licence server, so the address points at this machine.
    /// </summary>
    static class DalteviaResources
    {
        public static string GetActivate() => "http://localhost/license/activate";

        public static string GetCorePath() => FolderHelper.GetCommandDestFolder();
    }

    /// <summary>
    /// The licence server of the licence screen; the files name none, so it is this machine.
    /// </summary>
    static class WebsiteDetails
    {
        public static string BaseUrl() => "http://localhost/license/";
    }
}
