/*
 * Code-behind for ModeTypeBox; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class ModeTypeBox : UserControl
    {
        public ModeTypeBox()
        {
            InitializeComponent();
        }
    }
}
