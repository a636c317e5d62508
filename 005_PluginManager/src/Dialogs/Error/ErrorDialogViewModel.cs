/*
 * Backs the error dialog. On construction it tries to play a sound file, reporting through
 * GlobalErrors when the file is missing or playback throws. It then exposes OK, Continue and
 * Contact commands, each of which closes the IDialogWindow it receives via the base class's
 * CloseDialogWithResult with the matching DialogResults value.
 */
using System;
using System.Windows.Input;
using SimpleWPF.Dialog;
using System.IO;
using SimpleWPF.Input;
using PluginManager.ECORE;
using GlobalErrors = Dot.Errors.GlobalErrors;

namespace PluginManager.Dialogs.Error
{
    public class ErrorDialogViewModel : DialogViewModelBase<SimpleWPF.Dialog.DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand ContinueCommand { get; private set; }
        public ICommand ContactCommand { get; private set; }

        public ErrorDialogViewModel(string title, string message, string solution) : base(title, message, solution)
        {
            // The sound path is the current directory joined with the file name from
            // Dot.Global.Dlg(); the file's existence is checked before playback is attempted.
            string mp3 = Path.Combine(Dot.Paths.CurrentDirectory(), Dot.Global.Dlg());
            if (File.Exists(mp3))
            {
                try
                {
                    AudioPlaybackEngine.Instance.PlaySound(mp3);
                }
                catch (Exception)
                {
                    // Any playback exception is swallowed after being reported, so the dialog
                    // still gets its commands even when no sound plays.
                    GlobalErrors.Mp3PlaybackError();
                }
            }
            else
            {
                GlobalErrors.CantFindMp3Error(mp3);
            }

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
