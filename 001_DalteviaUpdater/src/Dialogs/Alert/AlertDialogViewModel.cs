using System;
using System.Windows.Input;
using SimpleWPF.Dialog;
using SimpleWPF.Input;

namespace DalteviaUpdater.Dialogs.Alert
{
    public class AlertDialogViewModel : DialogViewModelBase<SimpleWPF.Dialog.DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand YesCommand { get; private set; }

        public AlertDialogViewModel(string title, string message) : base(title, message)
        {
            OKCommand = new RelayCommand<IDialogWindow>(new System.Action<IDialogWindow>(this.RequestCloseDialogWithOKResult));
            YesCommand = new RelayCommand<IDialogWindow>(new System.Action<IDialogWindow>(this.RequestCloseDialogWithYesResult));
        }

        void RequestCloseDialogWithOKResult(IDialogWindow dlg)
        {
            CloseDialogWithResult(dlg, DialogResults.OK);
        }

        void RequestCloseDialogWithYesResult(IDialogWindow dlg)
        {
            CloseDialogWithResult(dlg, DialogResults.Yes);
        }
    }
}
