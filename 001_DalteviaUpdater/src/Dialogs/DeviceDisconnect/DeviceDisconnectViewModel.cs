using System;
using System.Windows.Input;
using SimpleWPF.Dialog;
using SimpleWPF.Input;

namespace DalteviaUpdater.Dialogs.DeviceDisconnect
{
    public class DeviceDisconnectViewModel : DialogViewModelBase<SimpleWPF.Dialog.DialogResults>
    {
        public ICommand ContinueCommand { get; private set; }
        public ICommand OKCommand { get; private set; }
        public DeviceDisconnectViewModel(string title, string message, string solution) : base(title, message, solution)
        {
            ContinueCommand = new RelayCommand<IDialogWindow>(new System.Action<IDialogWindow>(this.RequestCloseDialogWithContinueResult));
            OKCommand = new RelayCommand<IDialogWindow>(new System.Action<IDialogWindow>(this.RequestCloseDialogWithOkResult));
        }

        void RequestCloseDialogWithContinueResult(IDialogWindow dlg)
        {
            CloseDialogWithResult(dlg, DialogResults.Continue);
        }

        void RequestCloseDialogWithOkResult(IDialogWindow dlg)
        {
            CloseDialogWithResult(dlg, DialogResults.OK);
        }
    }
}
