using System.Windows;
using System.Windows.Controls;

namespace TorvoTra.Views.SubViews
{
    /// <summary>
    /// Interaction logic for GPItemView.xaml
    /// </summary>
    public partial class GPItemView : UserControl
    {
        /// <summary>
        /// Item view for an image entry, markup only.
        /// </summary>
        public GPItemView()
        {
            InitializeComponent();
        }
    }
}
