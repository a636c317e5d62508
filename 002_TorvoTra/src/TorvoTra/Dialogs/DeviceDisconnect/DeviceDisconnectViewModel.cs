/*
 * Backs a dialog that carries a title, message and solution text. Its OK and Continue commands
 * each close the window passed as the command parameter with their own result, so the caller can
 * tell which button ended the dialog.
 */
using System.Windows.Input;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SimpleWPF.Dialog;
using SimpleWPF.Input;

namespace TorvoTra.Dialogs.DeviceDisconnect
{
    public class DeviceDisconnectViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand ContinueCommand { get; private set; }

        public DeviceDisconnectViewModel(string title, string message, string solution) : base(title, message, solution)
        {
            OKCommand = new RelayCommand<IDialogWindow>(x => CloseDialogWithResult(x, DialogResults.OK));
            ContinueCommand = new RelayCommand<IDialogWindow>(x => CloseDialogWithResult(x, DialogResults.Continue));
        }
    }
}
