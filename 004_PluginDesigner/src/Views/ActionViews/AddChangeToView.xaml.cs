/*
 * WPF user control code-behind that only loads its XAML layout on construction.
 */
namespace PluginDesigner.Views.ActionViews
{
    using System.Windows.Controls;

    public partial class AddChangeToView : UserControl
    {
        public AddChangeToView()
        {
            InitializeComponent();
        }
    }
}
