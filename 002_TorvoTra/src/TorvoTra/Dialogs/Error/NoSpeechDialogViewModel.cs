/*
 * Builds a dialog with title, message and solution text. It plays the notification sound on
 * construction, then offers OK, Continue and Contact commands, each closing the window given as
 * the command parameter with its own result. A missing sound file and a failed playback are both
 * reported through PluginListView.error before the commands are created.
 */
using TorvoTra.ECORE;
using Globals;
using System;
using System.IO;
using System.Windows.Input;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SimpleWPF.Dialog;
using SimpleWPF.Input;

namespace TorvoTra.Dialogs.Error
{
    public class NoSpeechDialogViewModel : DialogViewModelBase<DialogResults>
    {
        public ICommand OKCommand { get; private set; }
        public ICommand ContinueCommand { get; private set; }
        public ICommand ContactCommand { get; private set; }

        public NoSpeechDialogViewModel(string title, string message, string solution) : base(title, message, solution)
        {
            // The same Resources file as the error dialog is used, resolved against the program's
            // start folder.
            string ErrorSound = Path.Combine(StaticFilePath.StartPathFolder, "Resources", "NotificationSound.mp3");
            // A missing file is reported with its full path, while an exception during playback is
            // caught and reported without details.
            if (File.Exists(ErrorSound))
            {
                try
                {
                    AudioPlaybackEngine.Instance.PlaySound(ErrorSound);
                }
                catch (Exception)
                {
                    PluginListView.error.Mp3PlaybackError();
                }
            }
            else
            {
                PluginListView.error.CantFindMp3Error(ErrorSound);
            }

            OKCommand = new RelayCommand<IDialogWindow>(x => CloseDialogWithResult(x, DialogResults.OK));
            ContinueCommand = new RelayCommand<IDialogWindow>(x => CloseDialogWithResult(x, DialogResults.Continue));
            ContactCommand = new RelayCommand<IDialogWindow>(x => CloseDialogWithResult(x, DialogResults.Contact));
        }
    }
}
