using System;
using System.Threading;
using System.Windows.Forms;
using TorvoTra;

namespace Derp
{
    /// <summary>
    /// Types its value into the window that has focus by sending simulated key presses, one
    /// character at a time.
    /// </summary>
    public class ST : EActions
    {
        public ST(string ThisValue, string derpDelay, string daKeyLock, string daFlag1, string daFlag2) : base(ThisValue)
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
            try
            {
                // SkipKeys stays true while typing, so that other code can ignore these simulated
                // presses. It is reset only on normal completion, not when the catch below runs.
                DalteviaMain.Engine.SkipKeys = true;
                // The same call is made to read a window handle and then again with that handle,
                // before any key is sent.
                nint gtfWindow = WindowTools.GetTargetWindow();
                WindowTools.FocusWindow(gtfWindow);

                foreach (var ch in EValue)
                {
                    // Every whitespace character, including tabs and newlines, is sent as a single
                    // Space press.
                    if (char.IsWhiteSpace(ch))
                    {
                        InputManager.Keyboard.KeyDown(Keys.Space);
                        Thread.Sleep(5);
                        InputManager.Keyboard.KeyUp(Keys.Space);
                    }
                    else
                    {
                        // Letters that are neither upper nor lower case fall through both
                        // branches, so they send no key.
                        if (char.IsLetter(ch))
                        {
                            if (char.IsUpper(ch))
                            {
                                var CapLetter = TorvoTra.Helpers.ConvertKey.CapitolLetters(ch.ToString());
                                // Shift is pressed before the letter key and released after it, so
                                // the letter arrives as upper case. The 5 ms sleeps leave time
                                // between the down and up events.
                                InputManager.Keyboard.KeyDown(Keys.LShiftKey);
                                Thread.Sleep(5);
                                // Enum.Parse throws if the name returned by the helper is not a
                                // Keys member. That exception is not a ThreadStateException, so
                                // the catch below does not handle it.
                                InputManager.Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), CapLetter));
                                Thread.Sleep(5);
                                InputManager.Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), CapLetter));
                                InputManager.Keyboard.KeyUp(Keys.LShiftKey);
                            }
                            else
                            {
                                if (char.IsLower(ch))
                                {
                                    var lowercase = TorvoTra.Helpers.ConvertKey.LowertoUpperCase(ch.ToString());
                                    InputManager.Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), lowercase));
                                    Thread.Sleep(5);
                                    InputManager.Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), lowercase));
                                }
                            }
                        }
                        else
                        {
                            if (char.IsDigit(ch))
                            {
                                var Num = TorvoTra.Helpers.ConvertKey.Numbers(ch.ToString());
                                InputManager.Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), Num));
                                Thread.Sleep(5);
                                InputManager.Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), Num));

                            }
                            else
                            {
                                string daCh = ch.ToString();
                                // Only the characters in this list are typed without Shift. Every
                                // other character is sent with Shift held, using
                                // ShiftPunctuationKeys.
                                if (daCh == Strings.Punctuation1() ||
                                    daCh == Strings.Punctuation2() ||
                                    daCh == Strings.Punctuation3() ||
                                    daCh == Strings.Punctuation4() ||
                                    daCh == Strings.Punctuation5() ||
                                    daCh == Strings.Punctuation6() ||
                                    daCh == Strings.Punctuation7() ||
                                    daCh == Strings.Punctuation8() ||
                                    daCh == Strings.Punctuation9() ||
                                    daCh == Strings.Punctuation10())
                                {
                                    string symbol = TorvoTra.Helpers.ConvertKey.PunctuationKeys(daCh);
                                    InputManager.Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), symbol));
                                    Thread.Sleep(5);
                                    InputManager.Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), symbol));
                                }
                                else
                                {
                                    string symbol = TorvoTra.Helpers.ConvertKey.ShiftPunctuationKeys(daCh);
                                    InputManager.Keyboard.KeyDown(Keys.LShiftKey);
                                    Thread.Sleep(5);
                                    InputManager.Keyboard.KeyDown((Keys)Enum.Parse(typeof(Keys), symbol));
                                    Thread.Sleep(5);
                                    InputManager.Keyboard.KeyUp((Keys)Enum.Parse(typeof(Keys), symbol));
                                    InputManager.Keyboard.KeyUp(Keys.LShiftKey);
                                }
                            }
                        }
                    }
                }
                DalteviaMain.Engine.SkipKeys = false;
            }
            catch (ThreadStateException cantSend)
            {
                // The error dialog is shown on a new STA thread, and this method waits for it with
                // Join, so it does not return until the dialog work is done.
                Thread thread = new Thread(() =>
                {
                    SetError.GeneralError(cantSend.Message, Constants.뤕뤰());
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                return;
            }
        }
    }
}
