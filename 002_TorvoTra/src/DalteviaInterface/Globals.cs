using PluginManager.ECORE;
using TorvoTra;

namespace DalteviaInterface
{
    /// <summary>
    /// The extra settings that DalteviaMain created, as the window position helper names them.
    /// </summary>
    static partial class Globals
    {
        public static ExtraSettings Settings => DalteviaMain.Extras;
    }
}
