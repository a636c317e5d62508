using System;

namespace DalteviaInterface
{
    /// <summary>
    /// The licence states the licence screen starts from, and its close request.
    /// </summary>
    static partial class Globals
    {
        public static bool SoundStolen;

        public static bool LicenseExpired;

        public static bool TrialExpired;

        /// <summary>
        /// Set when the user closes the program from the licence screen.
        /// </summary>
        public static bool CloseApp;

        public static string DalteviaOS_Version => Environment.OSVersion.VersionString;
    }
}
