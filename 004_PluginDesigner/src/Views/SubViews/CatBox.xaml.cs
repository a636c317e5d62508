/*
 * Code-behind for CatBox; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace PluginDesigner.Views.SubViews
{
    public partial class CatBox : UserControl
    {
        public CatBox()
        {
            InitializeComponent();
        }
    }
}
