using TorvoTra.ECORE;

namespace TorvoTra.Configuration
{
    /// <summary>
    /// The running program as the error helper names it (Application.current): its end, its trial
    /// flag and the engine that takes the audio device back after a disconnect.
    /// </summary>
    class Application
    {
        public static readonly Application current = new Application();

        public bool _isTrialMode;

        /// <summary>
        /// Set while the device volume is not to be applied again.
        /// </summary>
        public bool VolVerifyLocked;

        public CmdEngine _PubReceiver => DalteviaMain.Engine;

        /// <summary>
        /// Saves the settings, releases the keys, stops the engine and shuts down.
        /// </summary>
        public void AppEndLife() => DalteviaMain.ExitDaltevia();

        /// <summary>
        /// Releases the keys and shuts down without saving.
        /// </summary>
        public void AllForcedToEndLife() => DalteviaMain.QuitNow();

        public void UnlockVolVerify() => VolVerifyLocked = false;

        /// <summary>
        /// Applies the saved microphone volume to the current default device.
        /// </summary>
        public void SetVolumeAndDisableDeviceVerification()
        {
            VolVerifyLocked = true;
            _PubReceiver.SetVolume();
        }
    }
}
