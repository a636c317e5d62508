using System.Windows.Controls;

namespace TorvoTra.Dialogs.Alert
{
    /// <summary>
    /// Interaction logic for AlertDialogView.xaml
    /// </summary>
    public partial class AlertDialogView : UserControl
    {
        public AlertDialogView()
        {
            InitializeComponent();
        }
    }
}
