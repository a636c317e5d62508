/*
 * View model for the device-disconnect dialog: the title, message and suggested solution go to the
 * base class, and two commands close the window passed to them with Continue or OK.
 */
using PluginDesigner.ECORE;
using SimpleWPF.Dialog;
using SimpleWPF.Input;
using System.Windows.Input;

namespace PluginDesigner.Dialogs.DeviceDisconnect
{
    public class DeviceDisconnectViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand ContinueCommand { get; private set; }
        public ICommand OKCommand { get; private set; }
        public DeviceDisconnectViewModel(string title, string message, string solution)
    : base(title, message, solution)
        {
            // Both commands are created once here and cannot be replaced from outside, as their
            // setters are private.
            ContinueCommand = new RelayCommand<IDialogWindow>(OnContinue);
            OKCommand = new RelayCommand<IDialogWindow>(OnOK);

        }

        private void OnContinue(IDialogWindow win)
        {
            CloseDialogWithResult(win, DialogResults.Continue);

        }

        private void OnOK(IDialogWindow win)
        {
            CloseDialogWithResult(win, DialogResults.OK);
        }
    }
}
