/*
 * WPF user control code-behind that only loads its XAML layout when constructed.
 */
namespace PluginDesigner.Views.CmdViews
{
    using System.Windows.Controls;

    public partial class AddReverseCmdView : UserControl
    {
        public AddReverseCmdView()
        {
            InitializeComponent();
        }
    }
}
