/*
 * Holds the same five values that GPDetail exposes as GPName, GPIcon, ModeName, ModeType and
 * FirstLoaded. Here they are plain get/set properties with no change notification, so an update
 * never reaches a binding by itself.
 */
using System.Diagnostics;

namespace PluginDesigner.Models.Cache
{
    public class GPDetailTransferCache
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from the debugger's variable windows,
        /// so each value appears only once, under its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _daGPNameTransfer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _daGPIconTransfer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _daModeNameTransfer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _daModeTypeTransfer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _daFirstLoaded;

        public string daGPNameTransfer
        {
            get => _daGPNameTransfer;
            set => _daGPNameTransfer = value;
        }

        public string daGPIconTransfer
        {
            get => _daGPIconTransfer;
            set => _daGPIconTransfer = value;
        }

        public string daModeNameTransfer
        {
            get => _daModeNameTransfer;
            set => _daModeNameTransfer = value;
        }

        public string daModeTypeTransfer
        {
            get => _daModeTypeTransfer;
            set => _daModeTypeTransfer = value;
        }

        public bool daFirstLoaded
        {
            get => _daFirstLoaded;
            set => _daFirstLoaded = value;
        }
    }
}
