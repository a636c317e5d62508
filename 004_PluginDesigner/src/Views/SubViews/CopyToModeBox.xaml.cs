/*
 * Code-behind for CopyToModeBox; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class CopyToModeBox : UserControl
    {
        public CopyToModeBox()
        {
            InitializeComponent();
        }
    }
}
