/*
 * Completes DialogWindow. The constructor loads its XAML, and the explicit IDialogWindow members
 * forward DialogResult, DataContext and ShowDialog to the Window members of the same name.
 */
#pragma warning disable 1591

namespace InitialSetup.Services
{
    /// <summary>
    /// Interaction logic for DialogWindow.xaml
    /// </summary>
    public partial class DialogWindow
    {
        public DialogWindow()
        {
            InitializeComponent();
        }

        #region IDialogWindow Members

        /// <summary>
        /// Explicit implementation makes these members reachable only through an IDialogWindow
        /// reference, such as the DialogService that ErrorHelper builds around this window.
        /// </summary>
        bool? SimpleWPF.Dialog.IDialogWindow.DialogResult
        {
            get => DialogResult;
            set => DialogResult = value;
        }

        object SimpleWPF.Dialog.IDialogWindow.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }

        bool? SimpleWPF.Dialog.IDialogWindow.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}

#pragma warning restore 1591
