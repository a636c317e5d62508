using System.Windows.Input;
using SimpleWPF.Dialog;
using SimpleWPF.Input;

namespace InitialSetup.Dialogs.DeviceDisconnect
{
    public class DeviceDisconnectViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand ContinueCommand { get; private set; }
        public ICommand OKCommand { get; private set; }

        public DeviceDisconnectViewModel(string title, string message, string solution) : base(title, message, solution)
        {
            ContinueCommand = new RelayCommand<IDialogWindow>(dlg => CloseDialogWithResult(dlg, DialogResults.Continue));
            OKCommand = new RelayCommand<IDialogWindow>(dlg => CloseDialogWithResult(dlg, DialogResults.OK));
        }
    }
}
