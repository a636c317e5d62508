/*
 * Backs an alert dialog with a title and message. Each of its commands takes the dialog window as
 * its parameter and closes it through the base class with a fixed result.
 */
using Microsoft.Win32;
using SimpleWPF.Dialog;
using SimpleWPF.Input;
using System.Windows.Input;

namespace TorvoTra.Dialogs.Alert
{
    public class AlertDialogViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public AlertDialogViewModel(string title, string message) : base(title, message)
        {
            OKCommand = new RelayCommand<IDialogWindow>(x => CloseDialogWithResult(x, DialogResults.OK));
            // Cancel closes with DialogResults.No, so a caller reading the result sees No for this
            // button.
            CancelCommand = new RelayCommand<IDialogWindow>(x => CloseDialogWithResult(x, DialogResults.No));
        }
    }
}
