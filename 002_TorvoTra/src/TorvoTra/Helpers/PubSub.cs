/*
 * Keeps named events in a static table, one table for each type argument T. AddEvent creates a
 * name with its first handler, RegisterEvent adds more handlers, and RaiseEvent calls them all.
 */
using System.Collections.Generic;

namespace TorvoTra.Helpers
{
    public static class PubSub<T>
    {
        public static void AddEvent(string name, PubSubEventHandler<T> handler)
        {
            // A repeated AddEvent for a name is ignored, and RegisterEvent before AddEvent does
            // nothing.
            if (!_events.ContainsKey(name))
                _events.Add(name, handler);
        }

        public static void RaiseEvent(string name, object sender, PubSubEventArgs<T> args)
        {
            if (_events.ContainsKey(name) && _events[name] != null)
                _events[name](sender, args);
        }

        public static void RegisterEvent(string name, PubSubEventHandler<T> handler)
        {
            if (_events.ContainsKey(name))
                _events[name] += handler;
        }

        private static Dictionary<string, PubSubEventHandler<T>> _events = new Dictionary<string, PubSubEventHandler<T>>();

    }
}
