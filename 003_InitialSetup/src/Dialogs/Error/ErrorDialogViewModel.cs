using System.Windows.Input;
using SimpleWPF.Dialog;
using SimpleWPF.Input;

namespace InitialSetup.Dialogs.Error
{
    public class ErrorDialogViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand ContinueCommand { get; private set; }
        public ICommand ContactCommand { get; private set; }

        public ErrorDialogViewModel(string title, string message, string solution) : base(title, message, solution)
        {
            OKCommand = new RelayCommand<IDialogWindow>(dlg => CloseDialogWithResult(dlg, DialogResults.OK));
            ContinueCommand = new RelayCommand<IDialogWindow>(dlg => CloseDialogWithResult(dlg, DialogResults.Continue));
            ContactCommand = new RelayCommand<IDialogWindow>(dlg => CloseDialogWithResult(dlg, DialogResults.Contact));
        }
    }
}
