using System.Windows;
using System.Windows.Controls;

namespace PluginDesigner.Views.ActionViews
{
    /// <summary>
    /// Interaction logic for AddMp3View.xaml
    /// </summary>
    public partial class AddMp3View : UserControl
    {
        /// <summary>
        /// The view has no code-behind logic beyond loading its XAML.
        /// </summary>
        public AddMp3View()
        {
            InitializeComponent();
        }
    }
}
