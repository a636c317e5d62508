/*
 * Code-behind for CmdBox; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class CmdBox : UserControl
    {
        public CmdBox()
        {
            InitializeComponent();
        }
    }
}
