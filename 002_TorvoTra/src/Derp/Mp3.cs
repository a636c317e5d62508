using System;
using System.IO;
using System.Threading;
using TorvoTra.ECORE;
using TorvoTra;

namespace Derp
{
    /// <summary>
    /// Plays an audio file whose path is relative to the folder in App.RevMp3Folder.
    /// </summary>
    public class Mp3 : EActions
    {
        public Mp3(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
        {
            EValue = ThisValue;
            EHold = derpDelay;
            KeyLock = daKeyLock;
            Flag1 = daFlag1;
            Flag2 = daFlag2;
        }

        public override string Flag2 { get; set; }

        public override string Flag1 { get; set; }

        public override string KeyLock { get; set; }

        public override string EValue { get; set; }

        public override string EHold { get; set; }
        public override void ERun()
        {
            // Path.Combine returns EValue unchanged when EValue is an absolute path.
            var ekmp3Location = Path.Combine(App.RevMp3Folder, EValue);
            // A missing file shows an error instead of throwing. Both error paths show their UI on
            // an STA thread and wait for it with Join.
            if (File.Exists(ekmp3Location))
            {
                try
                {
                    AudioPlaybackEngine.Instance.PlaySound(ekmp3Location);
                }
                catch (ArgumentException)
                {
                    Thread thread = new Thread(() =>
                    {
                        DalteviaMain.Errors.Mp3PlaybackError();
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    thread.Join();
                    return;
                }
            }
            else
            {
                Thread thread = new Thread(() =>
                {
                    SetError.CantFindMp3Error(ekmp3Location);
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                return;
            }
        }
    }
}
