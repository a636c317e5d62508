namespace TorvoTra.Configuration
{
    /// <summary>
    /// Addresses the program opens. The files name no support address, so it points at this machine.
    /// </summary>
    static class PreConfiguration
    {
        public static string SupportSiteAddress() => "http://localhost/support";
    }
}
