/*
 * View model for an error dialog that, on construction, tries to play an alert sound from the
 * sounds folder before wiring its commands. A missing file or a playback exception is reported
 * through Globals.Errors instead of propagating, so the dialog still opens. Three commands close
 * the window passed to them with OK, Continue or Contact.
 */
using AudioPlaybackEngine = PluginManager.ECORE.AudioPlaybackEngine;
using PluginDesigner.ECORE;
using SimpleWPF.Dialog;
using SimpleWPF.Input;
using System;
using System.IO;
using System.Windows.Input;

namespace PluginDesigner.Dialogs.Error
{
    public class ErrorDialogViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand ContinueCommand { get; private set; }
        public ICommand ContactCommand { get; private set; }

        public ErrorDialogViewModel(string title, string message, string solution)
            : base(title, message, solution)
        {
            var txt = Path.Combine(Globals.SoundsFolder, "SerializationFailure.mp3");

            if (File.Exists(txt))
            {
                // Any exception from playback is caught and reported via Mp3PlaybackError, so a
                // failing audio device cannot stop the constructor.
                try
                {
                    AudioPlaybackEngine.Instance.PlaySound(txt);
                }
                catch (Exception)
                {
                    Globals.Errors.Mp3PlaybackError();
                }
            }
            else
            {
                Globals.Errors.CantFindMp3Error(txt);
            }

            OKCommand = new RelayCommand<IDialogWindow>(OnOK);
            ContinueCommand = new RelayCommand<IDialogWindow>(OnContinue);
            ContactCommand = new RelayCommand<IDialogWindow>(OnContact);


        }

        private void OnOK(IDialogWindow win)
        {
            CloseDialogWithResult(win, DialogResults.OK);
        }

        private void OnContinue(IDialogWindow win)
        {
            CloseDialogWithResult(win, DialogResults.Continue);
        }

        private void OnContact(IDialogWindow win)
        {
            CloseDialogWithResult(win, DialogResults.Contact);

        }
    }
}
