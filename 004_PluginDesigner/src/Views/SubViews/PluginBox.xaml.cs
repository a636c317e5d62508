/*
 * Code-behind for PluginBox; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class PluginBox : UserControl
    {
        public PluginBox()
        {
            InitializeComponent();
        }
    }
}
