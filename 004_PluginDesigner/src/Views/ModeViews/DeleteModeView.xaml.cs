/*
 * Code-behind for DeleteModeView; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.ModeViews
{
    public partial class DeleteModeView : UserControl
    {
        public DeleteModeView()
        {
            InitializeComponent();
        }
    }
}
