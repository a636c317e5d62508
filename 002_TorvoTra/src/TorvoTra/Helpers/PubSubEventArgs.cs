/*
 * Event arguments that carry one item of type T for PubSub handlers.
 */
using System;

namespace TorvoTra.Helpers
{
    public class PubSubEventArgs<T> : EventArgs
    {
        public T Item { get; set; }

        public PubSubEventArgs(T item)
        {
            Item = item;
        }
    }
}
