namespace PluginDesigner
{
    /// <summary>The designer's help page. The files name no address for it, so it points at this machine.</summary>
    public static class Global
    {
        public const string DesignUrl = "http://localhost/plugin-designer";
    }
}
