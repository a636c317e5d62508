/*
 * Code-behind for KeyTypeBox; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class KeyTypeBox : UserControl
    {
        public KeyTypeBox()
        {
            InitializeComponent();
        }
    }
}
