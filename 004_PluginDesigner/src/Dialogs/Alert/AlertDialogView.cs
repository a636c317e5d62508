/*
 * Code-behind for the alert dialog's view; its constructor only builds the control from its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace PluginDesigner.Dialogs.Alert
{
    /// <summary>
    /// Interaction logic for AlertDialog.xaml
    /// </summary>
    public partial class AlertDialogView : System.Windows.Controls.UserControl
    {
        public AlertDialogView()
        {
            InitializeComponent();
        }
    }
}
