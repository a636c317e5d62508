/*
 * WPF user control code-behind that does nothing beyond loading its XAML-defined layout.
 */
namespace PluginDesigner.Views.ModeViews
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class ImportCmdSetView : UserControl
    {
        public ImportCmdSetView()
        {
            InitializeComponent();
        }
    }
}
