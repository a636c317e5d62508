using System;
using InitialSetup.Globals;

namespace InitialSetup.Properties
{
    /// <summary>
    ///     Prepares the setup session before any view model exists, and ends it
    /// </summary>
    public static class SetupSession
    {
        /// <summary>
        ///     Set once the setup is ending, so closing the window does not end it again
        /// </summary>
        public static bool IsProgramClosed;

        /// <summary>
        ///     Creates the settings and the error helper and sets up the globals
        /// </summary>
        public static void Run()
        {
            try
            {
                ESharedMethods.Initialize();
            }
            catch (Exception ex)
            {
                ESharedMethods.Errors.GeneralError(ex.Message, a.i.셣());
            }
        }

        /// <summary>
        ///     Restores the accessibility shortcut keys and shuts the setup down
        /// </summary>
        public static void CloseSetup()
        {
            IsProgramClosed = true;
            ESharedMethods.Restart();
        }
    }
}
