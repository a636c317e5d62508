/*
 * Code-behind for MouseTypeBox; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class MouseTypeBox : UserControl
    {
        public MouseTypeBox()
        {
            InitializeComponent();
        }
    }
}
