/*
 * Code-behind for the info notes view, where each of two mouse-down preview handlers selects the
 * whole contents of its own box, InfoTB or RichTB.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorvoTra.Views.SubViews
{
    /// <summary>
    /// Interaction logic for InfoNotesView.xaml
    /// </summary>
    public partial class InfoNotesView : UserControl
    {
        public InfoNotesView()
        {
            InitializeComponent();
        }

        private void InfoTB_Preview_LeftClickDown(object sender, MouseButtonEventArgs e)
        {
            InfoTB.SelectAll();
        }

        private void RichTB_Preview_LeftClickDown(object sender, MouseButtonEventArgs e)
        {
            RichTB.SelectAll();
        }
    }
}
