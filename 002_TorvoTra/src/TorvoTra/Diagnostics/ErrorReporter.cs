namespace TorvoTra.Diagnostics
{
    /// <summary>
    /// Reports errors of the converters through the program's error helper.
    /// </summary>
    static class ErrorReporter
    {
        public static void IOError(string daMessage, string daPath) => DalteviaMain.Errors.IOError(daMessage, daPath);
    }
}
