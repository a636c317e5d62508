using System.Windows;
using System.Windows.Controls;

namespace TorvoTra.Views
{
    /// <summary>
    /// Interaction logic for DalteviaView.xaml
    /// </summary>
    public partial class DalteviaView : UserControl
    {
        /// <summary>
        /// View for the main assistant panel, markup only.
        /// </summary>
        public DalteviaView()
        {
            InitializeComponent();
        }
    }
}
