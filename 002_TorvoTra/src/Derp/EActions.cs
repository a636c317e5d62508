using TorvoTra;
using TorvoTra.Helpers;

namespace Derp
{
    /// <summary>
    /// Base of the action classes that ECmdLoader builds from a command's action nodes by kind
    /// name ("Derp." + EType). Each action keeps the values of its node and runs with ERun.
    /// </summary>
    public abstract class EActions
    {
        protected EActions(string ThisValue)
        {
            // The kind is the class name, the same text the action node carries as EType.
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
