using System.Windows;
using System.Windows.Controls;

namespace TorvoTra.Views
{
    /// <summary>
    /// Interaction logic for LoadPluginView.xaml
    /// </summary>
    public partial class LoadPluginView : UserControl
    {
        /// <summary>
        /// Holds the plugin list box; all behaviour comes from its template.
        /// </summary>
        public LoadPluginView()
        {
            InitializeComponent();
        }
    }
}
