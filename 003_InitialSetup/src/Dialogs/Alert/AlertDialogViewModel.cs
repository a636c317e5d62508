using System.Windows.Input;
using SimpleWPF.Dialog;
using SimpleWPF.Input;

namespace InitialSetup.Dialogs.Alert
{
    public class AlertDialogViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand YesCommand { get; private set; }

        public AlertDialogViewModel(string title, string message) : base(title, message)
        {
            OKCommand = new RelayCommand<IDialogWindow>(dlg => CloseDialogWithResult(dlg, DialogResults.OK));
            YesCommand = new RelayCommand<IDialogWindow>(dlg => CloseDialogWithResult(dlg, DialogResults.Yes));
        }
    }
}
