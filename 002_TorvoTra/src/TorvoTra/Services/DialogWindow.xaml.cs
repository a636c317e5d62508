/*
 * A WPF window that exposes its DialogResult, DataContext and ShowDialog through the IDialogWindow
 * interface, so dialog code can drive it through that interface alone.
 */
using System.Windows;
using System.Windows.Controls;
using SimpleWPF.Dialog;

namespace TorvoTra.Services
{
    /// <summary>
    /// Interaction logic for DialogWindow.xaml
    /// </summary>
    public partial class DialogWindow : Window, IDialogWindow
    {
        public DialogWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Explicit implementations that forward to the Window base members.
        /// </summary>
        bool? IDialogWindow.DialogResult { get => base.DialogResult; set => base.DialogResult = value; }
        object IDialogWindow.DataContext { get => base.DataContext; set => base.DataContext = value; }

        bool? IDialogWindow.ShowDialog() => base.ShowDialog();
    }
}
