/*
 * View model for an alert dialog that passes its title and message to the base class and exposes
 * two commands, each closing the window passed to it with a fixed result, OK or Yes.
 */
using SimpleWPF.Dialog;
using SimpleWPF.Input;
using System.Windows.Input;

namespace PluginDesigner.Dialogs.Alert
{
    public class AlertDialogViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand YesCommand { get; private set; }
        public AlertDialogViewModel(string title, string message)
            : base(title, message)
        {
            OKCommand = new RelayCommand<IDialogWindow>(OnOK);
            YesCommand = new RelayCommand<IDialogWindow>(OnYes);

        }

        private void OnOK(IDialogWindow win)
        {
            CloseDialogWithResult(win, DialogResults.OK);
        }

        private void OnYes(IDialogWindow win)
        {
            CloseDialogWithResult(win, DialogResults.Yes);
        }
    }
}
