/*
 * WPF window that implements IDialogWindow explicitly, forwarding DialogResult, DataContext and
 * ShowDialog to the matching Window members so dialog code can drive it through the interface
 * alone.
 */
using System.Windows;
using System.Windows.Controls;
using SimpleWPF.Dialog;
namespace PluginDesigner.Services
{
    /// <summary>
    /// Interaction logic for DialogWindow.xaml
    /// </summary>
    public partial class DialogWindow : Window, IDialogWindow
    {
        public DialogWindow()
        {
            InitializeComponent();//Add this for the content control to work
        }

        bool? IDialogWindow.DialogResult
        {
            get { return this.DialogResult; }
            set { this.DialogResult = value; }
        }

        object IDialogWindow.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        bool? IDialogWindow.ShowDialog()
        {
            // Blocks until the window closes.
            return base.ShowDialog();
        }
    }
}
