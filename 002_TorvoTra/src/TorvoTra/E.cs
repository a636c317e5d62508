using PluginManager.ECORE;

namespace TorvoTra
{
    /// <summary>
    /// The settings and the extra settings as the settings screen names them.
    /// </summary>
    static class E
    {
        public static ESettings Default => DalteviaMain.Settings;

        public static ExtraSettings Extras => DalteviaMain.Extras;
    }
}
