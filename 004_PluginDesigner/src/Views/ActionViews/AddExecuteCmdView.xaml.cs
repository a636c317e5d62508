/*
 * WPF user control code-behind whose constructor only loads the XAML-defined layout.
 */
namespace PluginDesigner.Views.ActionViews
{
    using System.Windows.Controls;

    public partial class AddExecuteCmdView : UserControl
    {
        public AddExecuteCmdView()
        {
            InitializeComponent();
        }
    }
}
