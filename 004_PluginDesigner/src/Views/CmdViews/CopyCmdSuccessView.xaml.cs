/*
 * WPF user control code-behind that only loads its XAML layout on construction.
 */
namespace PluginDesigner.Views.CmdViews
{
    using System.Windows.Controls;

    public partial class CopyCmdSuccessView : UserControl
    {
        public CopyCmdSuccessView()
        {
            InitializeComponent();
        }
    }
}
