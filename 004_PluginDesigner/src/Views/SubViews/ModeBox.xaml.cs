/*
 * Code-behind for ModeBox; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class ModeBox : UserControl
    {
        public ModeBox()
        {
            InitializeComponent();
        }
    }
}
