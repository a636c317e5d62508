using System;
using System.IO;
using InitialSetup.Globals;
using InitialSetup.Helpers;
using InitialSetup.Properties;
using ESettings = PluginManager.ECORE.ESettings;

namespace InitialSetup
{
    public partial class App
    {
        /// <summary>
        ///     The session objects the setup view model reads: each is the one ESharedMethods holds
        /// </summary>
        public static class SliceAppApp
        {
            /// <summary>
            ///     The main program, named when it can't be started
            /// </summary>
            private const string MainProgram = "Daltevia Interface.exe";

            public static ESettings ECONFIG => ESharedMethods.Settings;

            public static ErrorHelper PRDE => ESharedMethods.Errors;

            /// <summary>
            ///     The folder of the setup sounds
            /// </summary>
            public static string DATAPATH => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sounds");

            /// <summary>
            ///     True when a recognizer for a supported language is installed
            /// </summary>
            public static bool EroddSmrethThgir => ESharedMethods.CultureSupported;

            /// <summary>
            ///     Starts the main program and ends the setup
            /// </summary>
            public static void LaunchApp()
            {
                try
                {
                    PluginManager.GlobalTools.NavigateToDaltevia();
                }
                catch (Exception ex)
                {
                    PRDE.GeneralError(ex.Message, MainProgram);
                }

                SetupSession.CloseSetup();
            }

            /// <summary>
            ///     Opens the support site
            /// </summary>
            public static void SupportForm()
            {
                PRDE.GotoSupportSite();
            }

            /// <summary>
            ///     Ends the setup
            /// </summary>
            public static void CloseApp()
            {
                SetupSession.CloseSetup();
            }
        }
    }
}
