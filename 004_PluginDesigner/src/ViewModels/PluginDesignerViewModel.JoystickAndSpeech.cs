/*
 * Lets the designer capture a joystick button and drive mouse-point recording by voice.
 * StartCaptureJoystick acquires the toggled DirectInput devices. triJoystick_Tick polls the second
 * one's buffer for a pressed button, and StopJoystickListening releases the devices and restores
 * the idle UI. SetLoadListen builds a grammar from the localized Strings.Speak_* phrases and
 * starts continuous recognition. recognizer_SpeechRecognized_Tasks then turns recognized phrases
 * into cursor positions, either absolute or relative to the primary screen's centre and optionally
 * scaled, and hands them to the add or edit collections; LastCords holds recorded points as "x, y"
 * strings shared by the point and clear commands.
 */
using AudioPlaybackEngine = PluginManager.ECORE.AudioPlaybackEngine;
using PluginDesigner;
using PluginDesigner.ECORE;
using PluginDesigner.Models;
using PluginDesigner.Properties;
using PluginDesigner.Views;
using SharpDX.DirectInput;
using SimpleWPF.ViewModels;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Speech.Recognition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Schema;
using Button = System.Windows.Controls.Button;
using Color = System.Windows.Media.Color;
using Point = System.Drawing.Point;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Reads the buffered updates of ActiveJoystick2, so StartCaptureJoystick must have
        /// acquired that device with a buffer size first. If several buttons are pressed within one
        /// batch, the last one in the buffer becomes CBBJoyButton.
        /// </summary>
        private void triJoystick_Tick()
        {
            try
            {
                JoystickUpdate[] data = ActiveJoystick2.GetBufferedData();
                bool buttonPressed = false;
                foreach (JoystickUpdate state in data)
                {
                    // Button offsets are named Buttons0, Buttons1 and so on. A value of 128 is
                    // DirectInput's pressed state, so releases (0) and axis or POV changes are
                    // skipped.
                    if (state.Offset.ToString().Contains("Buttons") && state.Value == 128)
                    {
                        CBBJoyButton = state.Offset.ToString();
                        buttonPressed = true;
                    }
                }
                if (buttonPressed)
                {
                    // A button equal to LastJoyButton is rejected: the field is cleared and the
                    // conflict message shown, but capture keeps running so another button can be
                    // pressed.
                    if (Globals.Settings.LastJoyButton == CBBJoyButton)
                    {
                        CBBJoyButton = string.Empty;
                        ErrorMessage = Strings.Joy_ConflictingButtons;
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        // Any other button is kept and capture ends, which releases the device and
                        // re-enables the toggles.
                        ShowErrorMessage = false;
                        StopJoystickListening();
                    }
                }
            }
            catch (SharpDX.SharpDXException ex)
            {
                // NotAcquired or InputLost means the device can no longer be read, so listening
                // stops. The message is set after StopJoystickListening because that method clears
                // ShowErrorMessage. Other SharpDX result codes leave the state unchanged.
                if (ex.ResultCode == ResultCode.NotAcquired || ex.ResultCode == ResultCode.InputLost)
                {
                    StopJoystickListening();
                    StopJoystickListening();
                    ErrorMessage = Strings.Joy_CommErr;
                    ShowErrorMessage = true;
                }
            }
        }

        private void StartCaptureJoystick()
        {
            // Releases any device a previous capture still holds before a new Joystick is created.
            StopJoystickListening();
            // The two toggles are checked independently, so with both on, both devices are
            // acquired and the second block's button and error settings are the ones left showing.
            if (Joy1Toggle)
            {
                // A toggled but unconnected device leaves the record button visible and shows the
                // enable prompt instead of capturing.
                if (Joy1Connected != true)
                {
                    ShowJoystickRecBtn = true;
                    ShowJoystickStopBtn = false;
                    ErrorMessage = Strings.Joy_SetEnable;
                    ShowErrorMessage = true;
                }
                else
                {
                    HelpContent = string.Format(Strings.onListeningHelp);
                    // Toggles stay disabled while listening; StopJoystickListening turns them back
                    // on.
                    TogglesEnabled = false;
                    ShowErrorMessage = false;
                    // Joy1Index picks the device instance GUID from GUIDList.
                    ActiveJoystick1 = new Joystick(directInput, GUIDList[Joy1Index]);
                    // BufferSize has to be set before Acquire for GetBufferedData to return
                    // events; up to 128 entries are kept between reads.
                    ActiveJoystick1.Properties.BufferSize = 128;
                    ActiveJoystick1.Acquire();
                    // ListeningForJoy1 marks the device as acquired, and StopJoystickListening
                    // checks it before releasing.
                    ListeningForJoy1 = true;
                    ShowJoystickRecBtn = false;
                    ShowJoystickStopBtn = true;
                }
            }
            if (Joy2Toggle)
            {
                if (Joy2Connected != true)
                {
                    ShowJoystickRecBtn = true;
                    ShowJoystickStopBtn = false;
                    ErrorMessage = Strings.Joy_SetEnable;
                    ShowErrorMessage = true;
                }
                else
                {
                    HelpContent = string.Format(Strings.onListeningHelp);
                    TogglesEnabled = false;
                    ShowErrorMessage = false;
                    // Same steps for the second device; this is the instance triJoystick_Tick
                    // reads.
                    ActiveJoystick2 = new Joystick(directInput, GUIDList[Joy2Index]);
                    ActiveJoystick2.Properties.BufferSize = 128;
                    ActiveJoystick2.Acquire();
                    ListeningForJoy2 = true;
                    ShowJoystickRecBtn = false;
                    ShowJoystickStopBtn = true;
                }
            }
        }

        /// <summary>
        /// Only a toggled joystick that StartCaptureJoystick acquired and is listening to is
        /// released. Unacquire runs before Dispose so the device is released cleanly.
        /// </summary>
        private void StopJoystickListening()
        {
            TogglesEnabled = true;
            if (Joy1Toggle && ListeningForJoy1)
            {
                ActiveJoystick1.Unacquire();
                ActiveJoystick1.Dispose();
                ListeningForJoy1 = false;
            }
            if (Joy2Toggle && ListeningForJoy2)
            {
                ActiveJoystick2.Unacquire();
                ActiveJoystick2.Dispose();
                ListeningForJoy2 = false;
            }
            // The UI returns to the idle state whether or not a device was released, so a call
            // with nothing acquired only resets the UI.
            ShowJoystickStopBtn = false;
            ShowJoystickRecBtn = true;
            ShowErrorMessage = false;
            HelpContent = string.Format(Strings.waitingJoyHelp);
        }

        public void StartTasksListening()
        {
            // A call while already listening returns early, so only one recognizer is started.
            if (IsListening)
                return;

            // False means no audio input could be set; SetLoadListen has already reported it.
            if (SetLoadListen() == false)
            {
                return;
            }
        }

        public void StopTasksListening()
        {
            // Does nothing unless SetLoadListen succeeded and set IsListening.
            if (IsListening == false)
                return;

            setStopListen();
        }

        /// <summary>
        /// Creates a new engine on each call and stores it in _recognizer. Returns false only when
        /// the default audio device cannot be used as input.
        /// </summary>
        public bool SetLoadListen()
        {
            // Engine and grammar use the application language, so the phrases in Strings must be
            // spoken in that culture.
            var culture = new CultureInfo(Globals.Settings.AppLang, false);
            _recognizer = new SpeechRecognitionEngine(culture);
            _recognizer.RequestRecognizerUpdate(culture);
            // Short end-silence timeouts (150 ms, 200 ms when ambiguous) let single-word commands
            // finish quickly.
            _recognizer.EndSilenceTimeout = TimeSpan.FromMilliseconds(150);
            _recognizer.EndSilenceTimeoutAmbiguous = TimeSpan.FromMilliseconds(200);
            // Zero initial-silence and babble timeouts switch those checks off, so the continuous
            // session is not ended by silence or noise.
            _recognizer.InitialSilenceTimeout = TimeSpan.FromMilliseconds(0);
            _recognizer.BabbleTimeout = TimeSpan.FromMilliseconds(0);
            // Only the best match is returned, and the handler reads just e.Result.
            _recognizer.MaxAlternates = 1;
            // Each utterance has to match one of these phrases; the handler compares e.Result.Text
            // against the same Strings values.
            Choices activationPhrases = new Choices();
            activationPhrases.Add(Strings.Speak_Start, Strings.Speak_Stop, Strings.Speak_Add, Strings.Speak_Edit, Strings.Speak_Point, Strings.Speak_Clear, Strings.Speak_Enter, Strings.Speak_Click1, Strings.Speak_Click2, Strings.Speak_Undo, Strings.Speak_Wait, Strings.Speak_Vpress, Strings.Speak_Hpress, Strings.Speak_Vclick, Strings.Speak_Hclick, Strings.Speak_Vhold, Strings.Speak_Hhold, Strings.Speak_Vrelease, Strings.Speak_Hrelease, Strings.Speak_Save, Strings.Speak_Remove, Strings.Speak_Load, Strings.Speak_Replay, Strings.Speak_Test, Strings.Speak_Help, Strings.Speak_Clone, Strings.Speak_Macro, Strings.Speak_Macro2, Strings.Speak_HclickUp, Strings.Speak_VclickUp, Strings.Speak_Custom);
            var gb = new GrammarBuilder();
            gb.Culture = culture;
            gb.Append(activationPhrases);
            var g = new Grammar(gb);
            _recognizer.LoadGrammarAsync(g);

            try
            {
                // With no usable input device this throws InvalidOperationException; the volume
                // error is reported and IsListening stays false.
                _recognizer.SetInputToDefaultAudioDevice();
            }
            catch (InvalidOperationException)
            {
                Globals.Errors.SetVolumeError();
                return false;
            }

            // Multiple mode keeps recognizing phrase after phrase until setStopListen calls
            // RecognizeAsyncStop.
            _recognizer.RecognizeAsync(RecognizeMode.Multiple);
            _recognizer.SpeechRecognized += recognizer_SpeechRecognized_Tasks;
            _recognizer.SpeechRecognitionRejected += recognizer_SpeechRejected;
            // IsListening gates both StartTasksListening and StopTasksListening.
            IsListening = true;
            return true;
        }

        private void recognizer_SpeechRejected(object sender, SpeechRecognitionRejectedEventArgs e)
        {
        }

        /// <summary>
        /// Runs for each recognized phrase. ConfLevel is a percentage: at 70, a result with
        /// confidence 0.65 is dropped and one at 0.7 or above goes on. Point-recording commands act
        /// only while ShowMouseStopBtn is true.
        /// </summary>
        private void recognizer_SpeechRecognized_Tasks(object sender, SpeechRecognizedEventArgs e)
        {
            // Cancel recognition if confidence is too low
            if (e.Result.Confidence < Globals.Settings.ConfLevel / 100f)
                return;

            if (e.Result.Text == Strings.Speak_Wait)
            {
            }

            // The point command branches on MouseType. In Drag mode it only plays a sound, because
            // drag start and end come from the add and enter commands.
            if (e.Result.Text == Strings.Speak_Point && ShowMouseStopBtn == true)
            {
                if (MouseType == Strings.MouseType_Add) // Saves position of click
                {
                    // Add mode keeps absolute screen coordinates and pushes them onto LastCords,
                    // whose newest entry the toolbar mode later reads.
                    Point currentMousePos = GetCursorPosition();                   
                    EMousePosX = currentMousePos.X;
                    EMousePosY = currentMousePos.Y;
                    DaMousePoint = string.Join(", ", currentMousePos.X, currentMousePos.Y);
                    LastCords.Add(DaMousePoint);
                    // The confirmation sound is optional: a missing file or a playback exception
                    // is reported, and the recording step below still runs.
                    string sound = Path.Combine(Globals.SoundsFolder, Settings.Default.PaManager);
                    if (File.Exists(sound))
                    {
                        try
                        {
                            AudioPlaybackEngine.Instance.PlaySound(sound);
                        } catch (Exception ex)
                        {
                            Globals.Errors.Mp3PlaybackError();
                        }
                    }
                    else
                    {
                        Globals.Errors.CantFindMp3Error(sound);
                    }
                    // AddModeActive is tested first, so if both flags are set only the add path
                    // runs.
                    if (AddModeActive)
                    {                        
                        AddMoveMouseAction();
                    }
                    else if (EditModeActive)
                    {
                        ClearEditCollection();
                        UpdateMCollectionFromEdit();
                    }
                }
                else if (MouseType == Strings.MouseType_CenterScreen) // Converts current position to relative to center of screen
                {
                    // Coordinates are made relative to the primary screen's centre. On 1920x1080
                    // the centre is (960, 540), and a cursor at (1200, 300) gives (240, -240);
                    // integer division floors an odd width such as 1365 to 682.
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    int screenCenterX = screenBounds.Width / 2;
                    int screenCenterY = screenBounds.Height / 2;

                    Point currentPosition = GetCursorPosition();
                    int x = currentPosition.X;
                    int y = currentPosition.Y;

                    int relativeX = x - (int)screenCenterX;
                    int relativeY = y - (int)screenCenterY;

                    // When both factors are non-zero, each offset is multiplied by (1 - scale):
                    // 240 with XScale 0.25 becomes 240 - 60 = 180. If either factor is 0, both
                    // axes keep the raw offset.
                    if (XScale != 0 && YScale != 0)
                    {
                        double modifiedRelativeX = relativeX * XScale;
                        double modifiedRelativeY = relativeY * YScale;
                        EMousePosX = (int)Math.Round(relativeX - modifiedRelativeX);
                        EMousePosY = (int)Math.Round(relativeY - modifiedRelativeY);
                    }
                    else
                    {
                        EMousePosX = relativeX;
                        EMousePosY = relativeY;
                    }
                    // This point is not pushed onto LastCords, unlike in the add and toolbar
                    // modes.
                    DaMousePoint = string.Join(", ", EMousePosX, EMousePosY);

                    string sound = Path.Combine(Globals.SoundsFolder, Settings.Default.PaManager);
                    if (File.Exists(sound))
                    {
                        try
                        {
                            AudioPlaybackEngine.Instance.PlaySound(sound);
                        } catch (Exception ex)
                        {
                            Globals.Errors.Mp3PlaybackError();
                        }
                    }
                    else
                    {
                        Globals.Errors.CantFindMp3Error(sound);
                    }

                    // Only add mode records this point, as a move-to action.
                    if (AddModeActive)
                    {
                        ClearEditCollection();
                        AddMoveMouseToAction();
                    }
                }
                else if (MouseType == Strings.MouseType_CursorRel)
                {
                    // Same scaled centre offset as the centre-screen mode; only the recorded
                    // action differs.
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    int screenCenterX = screenBounds.Width / 2;
                    int screenCenterY = screenBounds.Height / 2;

                    Point currentPosition = GetCursorPosition();
                    int x = currentPosition.X;
                    int y = currentPosition.Y;

                    int relativeX = x - (int)screenCenterX;
                    int relativeY = y - (int)screenCenterY;

                    if (XScale != 0 && YScale != 0)
                    {
                        double modifiedRelativeX = relativeX * XScale;
                        double modifiedRelativeY = relativeY * YScale;
                        EMousePosX = (int)Math.Round(relativeX - modifiedRelativeX);
                        EMousePosY = (int)Math.Round(relativeY - modifiedRelativeY);
                    }
                    else
                    {
                        EMousePosX = relativeX;
                        EMousePosY = relativeY;
                    }

                    DaMousePoint = string.Join(", ", EMousePosX, EMousePosY);

                    string sound = Path.Combine(Globals.SoundsFolder, Settings.Default.PaManager);
                    if (File.Exists(sound))
                    {
                        try
                        {
                            AudioPlaybackEngine.Instance.PlaySound(sound);
                        } catch (Exception ex)
                        {
                            Globals.Errors.Mp3PlaybackError();
                        }
                    }
                    else
                    {
                        Globals.Errors.CantFindMp3Error(sound);
                    }
                    if (AddModeActive)
                    {
                        ClearEditCollection();
                        // Recorded as a mouse-down action rather than a move.
                        AddMouseDownAction();
                    }
                }
                else if (MouseType == Strings.MouseType_Drag)
                {
                    // Drag mode gives audible feedback only.
                    string sound = Path.Combine(Globals.SoundsFolder, Settings.Default.PaDrag);
                    if (File.Exists(sound))
                    {
                        try
                        {
                            AudioPlaybackEngine.Instance.PlaySound(sound);
                        } catch (Exception ex)
                        {
                            Globals.Errors.Mp3PlaybackError();
                        }
                    }
                    else
                    {
                        Globals.Errors.CantFindMp3Error(sound);
                    }
                }
                // A separate if, checked after the chain above rather than as part of it.
                if (MouseType == Strings.MouseType_CenterToolBar) // Converts current position to relative to center of a Specific Toolbar
                {
                    System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    int screenCenterX = screenBounds.Width / 2;
                    int screenCenterY = screenBounds.Height / 2;
                    Point currentPosition1 = GetCursorPosition();
                    int x1 = currentPosition1.X;
                    int y1 = currentPosition1.Y;
                    int relativeX1 = x1 - (int)screenCenterX;
                    int relativeY1 = y1 - (int)screenCenterY;
                    int relativeXa = relativeX1;
                    int relativeYa = relativeY1;
                    // The cursor's centre offset is scaled first, as in the other modes.
                    if (XScale != 0 && YScale != 0)
                    {
                        double modifiedRelativeX2 = relativeX1 * XScale;
                        double modifiedRelativeY2 = relativeY1 * YScale;
                        relativeXa = (int)Math.Round(relativeX1 - modifiedRelativeX2);
                        relativeYa = (int)Math.Round(relativeY1 - modifiedRelativeY2);
                    }
                    else
                    {
                        relativeXa = relativeX1;
                        relativeYa = relativeY1;
                    }
                    // With no point recorded yet, at the start or right after a "clear" command,
                    // the offset is taken from the centre itself.
                    string lastPos = LastCords.LastOrDefault() ?? "0, 0";
                    int x3;
                    int y3;
                    // Entries are "x, y" strings, and integer parsing accepts the space after the
                    // comma. An entry without a comma would throw at the second index.
                    string a = lastPos.Split(',')[0];
                    string b = lastPos.Split(',')[1];
                    x3 = Convert.ToInt32(a);
                    y3 = Convert.ToInt32(b);
                    // The new point is the difference from the last recorded one, and that
                    // difference is scaled a second time. With XScale 0.5, an offset of 400 scales
                    // to 200; a last x of 50 leaves 150, which scales again to 75.
                    int x2 = relativeXa - x3;
                    int y2 = relativeYa - y3;
                    if (XScale != 0 && YScale != 0)
                    {
                        double modifiedRelativeX2 = x2 * XScale;
                        double modifiedRelativeY2 = y2 * YScale;
                        EMousePosX = (int)Math.Round(x2 - modifiedRelativeX2);
                        EMousePosY = (int)Math.Round(y2 - modifiedRelativeY2);
                    }
                    else
                    {
                        EMousePosX = x2;
                        EMousePosY = y2;
                    }
                    DaMousePoint = string.Join(", ", EMousePosX, EMousePosY);
                    // The stored value is this relative step, so the next toolbar point is
                    // measured from the step, not from an absolute position.
                    LastCords.Add(DaMousePoint);
                    string sound = Path.Combine(Globals.SoundsFolder, Settings.Default.PaManager);
                    if (File.Exists(sound))
                    {
                        try
                        {
                            AudioPlaybackEngine.Instance.PlaySound(sound);
                        } catch (Exception ex)
                        {
                            Globals.Errors.Mp3PlaybackError();
                        }
                    }
                    else
                    {
                        Globals.Errors.CantFindMp3Error(sound);
                    }
                    if (AddModeActive)
                    {
                        AddMoveMouseToAction();
                    }
                }
            }
            if (e.Result.Text == Strings.Speak_Clear) // Clears cords stacked on LastCords
            {
                LastCords.Clear();
                // Plays the cancel sound, with the same missing-file and playback error reporting
                // as the point command.
                string sound = Path.Combine(Globals.SoundsFolder, Settings.Default.PaCan);
                if (File.Exists(sound))
                {
                    try
                    {
                        AudioPlaybackEngine.Instance.PlaySound(sound);
                    } catch (Exception ex)
                    {
                        Globals.Errors.Mp3PlaybackError();
                    }
                }
                else
                {
                    Globals.Errors.CantFindMp3Error(sound);
                }
                // The add or edit collection is rebuilt as for a point, and add mode takes
                // precedence if both flags are set.
                if (AddModeActive)
                {
                    ClearEditCollection();
                    AddMoveMouseToAction();
                }
                else if (EditModeActive)
                {
                    ClearEditCollection();
                    UpdateMCollectionFromEdit();
                }
            }
            if (e.Result.Text == Strings.Speak_Add)
            {
                // Add records a drag start only while mouse capture is shown and the type is Drag;
                // otherwise the phrase does nothing here.
                if (ShowMouseStopBtn == true)
                {
                    if (MouseType == Strings.MouseType_Drag)
                    {
                        System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                        int screenCenterX = screenBounds.Width / 2;
                        int screenCenterY = screenBounds.Height / 2;

                        Point currentPosition = GetCursorPosition();
                        int x = currentPosition.X;
                        int y = currentPosition.Y;

                        int relativeX = x - (int)screenCenterX;
                        int relativeY = y - (int)screenCenterY;

                        if (XScale != 0 && YScale != 0)
                        {
                            double modifiedRelativeX = relativeX * XScale;
                            double modifiedRelativeY = relativeY * YScale;
                            // The start point uses XScale and YScale, while the end point set by
                            // the enter command uses XScaleEnd and YScaleEnd.
                            EStartPosX = (int)Math.Round(relativeX - modifiedRelativeX);
                            EStartPosY = (int)Math.Round(relativeY - modifiedRelativeY);
                        }
                        else
                        {
                            EStartPosX = relativeX;
                            EStartPosY = relativeY;
                        }
                        DaStartPoint = string.Join(", ", EStartPosX, EStartPosY);
                        string sound = Path.Combine(Globals.SoundsFolder, Settings.Default.PaAdic);
                        if (File.Exists(sound))
                        {
                            try
                            {
                                AudioPlaybackEngine.Instance.PlaySound(sound);
                            } catch (Exception ex)
                            {
                                Globals.Errors.Mp3PlaybackError();
                            }
                        }
                        else
                        {
                            Globals.Errors.CantFindMp3Error(sound);
                        }
                        // triCapture starts only after the start point has been stored.
                        triCapture.Start();
                    }
                }
            }
            // Enter records an end point in any MouseType, as long as capture is shown.
            if (e.Result.Text == Strings.Speak_Enter && ShowMouseStopBtn == true)
            {
                System.Drawing.Rectangle screenBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                int screenCenterX = screenBounds.Width / 2;
                int screenCenterY = screenBounds.Height / 2;

                Point currentPosition = GetCursorPosition();
                int x = currentPosition.X;
                int y = currentPosition.Y;

                int relativeX = x - (int)screenCenterX;
                int relativeY = y - (int)screenCenterY;

                if (XScaleEnd != 0 && YScaleEnd != 0)
                {
                    // The end point is scaled with the end factors.
                    double modifiedRelativeX = relativeX * XScaleEnd;
                    double modifiedRelativeY = relativeY * YScaleEnd;
                    EEndPosX = (int)Math.Round(relativeX - modifiedRelativeX);
                    EEndPosY = (int)Math.Round(relativeY - modifiedRelativeY);
                }
                else
                {
                    EEndPosX = relativeX;                    
                    EEndPosY = relativeY;
                }
                DaEndPoint = string.Join(", ", EEndPosX, EEndPosY);
                string sound = Path.Combine(Globals.SoundsFolder, Settings.Default.PaDone);
                if (File.Exists(sound))
                {
                    try
                    {
                        AudioPlaybackEngine.Instance.PlaySound(sound);
                    } catch (Exception ex)
                    {
                        Globals.Errors.Mp3PlaybackError();
                    }
                }
                else
                {
                    Globals.Errors.CantFindMp3Error(sound);
                }
                if (AddModeActive)
                {
                    ClearEditCollection();
                    // In add mode AddMouseAction runs after both DaEndPoint and the earlier
                    // DaStartPoint are set.
                    AddMouseAction();
                }
            }
        }
        
        public void setStopListen()
        {
            // The null check covers calls made before SetLoadListen ever ran, and IsListening is
            // reset in either case.
            if (_recognizer != null)
            {
                // Recognition is stopped and grammars unloaded before the engine is disposed.
                _recognizer.RecognizeAsyncStop();
                _recognizer.UnloadAllGrammars();
                _recognizer.Dispose();
            }
            IsListening = false;
        }

        /// <summary>
        /// Wraps the Win32 GetCursorPos call, which fills a POINT with the cursor's screen
        /// coordinates in pixels; the primary screen's top-left corner is (0, 0).
        /// </summary>
        public static Point GetCursorPosition()
        {
            GetCursorPos(out POINT lpPoint);

            // The POINT converts to System.Drawing.Point on return.
            return lpPoint;
        }
    }
}
