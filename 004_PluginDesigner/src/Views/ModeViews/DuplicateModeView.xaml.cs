/*
 * WPF user control code-behind that only loads its XAML layout when it is constructed.
 */
namespace PluginDesigner.Views.ModeViews
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class DuplicateModeView : UserControl
    {
        public DuplicateModeView()
        {
            InitializeComponent();
        }
    }
}
