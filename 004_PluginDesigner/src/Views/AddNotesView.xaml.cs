/*
 * Code-behind for AddNotesView; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views
{
    public partial class AddNotesView : UserControl
    {
        public AddNotesView()
        {
            InitializeComponent();
        }
    }
}
