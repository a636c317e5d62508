/*
 * User control code-behind whose constructor just loads its XAML-defined layout.
 */
namespace PluginDesigner.Views.CmdViews
{
    using System.Windows.Controls;

    public partial class AddSimCmdView : UserControl
    {
        public AddSimCmdView()
        {
            InitializeComponent();
        }
    }
}
