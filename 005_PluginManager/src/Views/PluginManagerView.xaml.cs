using System.Windows.Controls;

namespace PluginManager.Views
{
    public partial class PluginManagerView : UserControl
    {
        public PluginManagerView()
        {
            InitializeComponent();
        }
    }
}
