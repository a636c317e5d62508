/*
 * WPF user control code-behind whose constructor only loads the XAML-defined layout.
 */
namespace PluginDesigner.Views.CmdViews
{
    using System.Windows.Controls;

    public partial class CopyCmdToModeView : UserControl
    {
        public CopyCmdToModeView()
        {
            InitializeComponent();
        }
    }
}
