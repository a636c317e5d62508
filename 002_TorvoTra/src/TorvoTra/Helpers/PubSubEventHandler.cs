namespace TorvoTra.Helpers
{
    /// <summary>
    /// A PubSub handler for one typed payload.
    /// </summary>
    public delegate void PubSubEventHandler<T>(object sender, PubSubEventArgs<T> args);
}
