/*
 * Code-behind for GPItemView; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class GPItemView : UserControl
    {
        public GPItemView()
        {
            InitializeComponent();
        }
    }
}
