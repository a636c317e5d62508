using System;
using System.Windows.Input;
using SimpleWPF.Dialog;
using SimpleWPF.Input;

namespace DalteviaUpdater.Dialogs.Error
{
    /// <summary>
    /// Closes with OK, Continue or Contact; ErrorHelper compares the result's text. It plays no
    /// sound: a playback failure reported through DasCore.SetError would open this dialog again.
    /// </summary>
    public class ErrorDialogViewModel : DialogViewModelBase<SimpleWPF.Dialog.DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand ContinueCommand { get; private set; }
        public ICommand ContactCommand { get; private set; }

        public ErrorDialogViewModel(string title, string message, string solution) : base(title, message, solution)
        {
            OKCommand = new RelayCommand<IDialogWindow>(new System.Action<IDialogWindow>(this.RequestCloseDialogWithOKResult));
            ContinueCommand = new RelayCommand<IDialogWindow>(new System.Action<IDialogWindow>(this.RequestCloseDialogWithContinueResult));
            ContactCommand = new RelayCommand<IDialogWindow>(new System.Action<IDialogWindow>(this.RequestCloseDialogWithContactResult));
        }

        void RequestCloseDialogWithOKResult(IDialogWindow dlg)
        {
            CloseDialogWithResult(dlg, DialogResults.OK);
        }
        void RequestCloseDialogWithContinueResult(IDialogWindow dlg)
        {
            CloseDialogWithResult(dlg, DialogResults.Continue);
        }
        void RequestCloseDialogWithContactResult(IDialogWindow dlg)
        {
            CloseDialogWithResult(dlg, DialogResults.Contact);
        }
    }
}
