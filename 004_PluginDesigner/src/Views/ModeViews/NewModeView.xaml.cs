/*
 * WPF user control code-behind that only loads its XAML layout on construction.
 */
namespace PluginDesigner.Views.ModeViews
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class NewModeView : UserControl
    {
        public NewModeView()
        {
            InitializeComponent();
        }
    }
}
