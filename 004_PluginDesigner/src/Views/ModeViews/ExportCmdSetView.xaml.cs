/*
 * User control code-behind whose constructor just loads the XAML layout.
 */
namespace PluginDesigner.Views.ModeViews
{
    using System.Windows.Controls;

    public partial class ExportCmdSetView : UserControl
    {
        public ExportCmdSetView()
        {
            InitializeComponent();
        }
    }
}
