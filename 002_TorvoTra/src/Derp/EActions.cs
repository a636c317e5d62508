using TorvoTra;
using TorvoTra.Helpers;

namespace Derp
{
    /// <summary>
    /// Base of the action classes that ECmdLoader builds from a command's action nodes, by the
    /// class that its table gives for the node's EType. Each action keeps the values of its node
    /// and runs with ERun.
    /// </summary>
    public abstract class EActions
    {
        protected EActions(string ThisValue)
        {
            // The kind is the class name, the one ECmdLoader's table gives for the node's EType.
            EType = GetType().Name;
        }

        public string EType { get; }

        public abstract string EValue { get; set; }

        public abstract string EHold { get; set; }

        public abstract string KeyLock { get; set; }

        public abstract string Flag1 { get; set; }

        public abstract string Flag2 { get; set; }

        public abstract void ERun();

        /// <summary>
        /// The error helper the program created at its start.
        /// </summary>
        protected static ErrorHelper SetError => DalteviaMain.Errors;
    }
}
