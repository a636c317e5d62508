/*
 * Code-behind for ChangeModeView; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.ModeViews
{
    public partial class ChangeModeView : UserControl
    {
        public ChangeModeView()
        {
            InitializeComponent();
        }
    }
}
