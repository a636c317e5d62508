/*
 * Code-behind for the load-plugin action view; the constructor only builds the XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace PluginDesigner.Views.ActionViews
{
    /// <summary>
    /// Interaction logic for AddLoadPluginView.xaml
    /// </summary>
    public partial class AddLoadPluginView : UserControl
    {
        public AddLoadPluginView()
        {
            InitializeComponent();
        }
    }
}
