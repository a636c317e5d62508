namespace PluginManager
{
    public partial class App : System.Windows.Application
    {
    }
}
