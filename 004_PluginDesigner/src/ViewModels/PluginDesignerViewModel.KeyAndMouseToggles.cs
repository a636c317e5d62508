/*
 * Holds the bindable state behind the designer's keyboard and mouse action pickers: highlight
 * brushes, action-type toggles, modifier and mouse-button locks, and help text. Each action
 * toggle's setter first passes the new value to OnPropertyChanged and then reads the property
 * back. For most toggles, only a true value reconfigures the screen: the Show* visibility flags,
 * KeyType or MouseType, labels, instructions and HelpContent, with the text looked up in
 * application resources. The helpers that clear groups of toggles assign through the setters, so
 * any false-branch work, such as a brush reset or hiding the mouse lock, still runs. Because
 * setters overwrite shared flags, the screen reflects whichever toggle was switched on last.
 */
namespace PluginDesigner.ViewModels
{
    #region using...
    using InputManager;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Xml.XPath;
    using SimpleWPF.ViewModels;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Windows.Interop;
    using Microsoft.Win32;
    using System.Xml.Serialization;
    using NAudio.Wave;
    using System.Speech.Synthesis;
    using System.Windows.Controls.Primitives;
    #endregion

    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        #region Release, KeyCombo, Scroll and Move Backgrounds...
        /// <summary>
        /// Brushes for the action buttons all start as LightGray; the Scroll, Move and MoveRelative
        /// setters swap theirs to CornflowerBlue while active and back to LightGray when cleared.
        /// </summary>
        private Brush _ReleaseBackground = Brushes.LightGray;
        public Brush ReleaseBackground
        {
            get
            {
                return _ReleaseBackground;
            }
            set
            {
                OnPropertyChanged(ref _ReleaseBackground, value);
            }
        }

        /// <summary>
        /// Nothing in this section changes this brush or ReleaseBackground; they keep their
        /// LightGray default unless assigned from elsewhere.
        /// </summary>
        private Brush _KeyComboBackground = Brushes.LightGray;
        public Brush KeyComboBackground
        {
            get
            {
                return _KeyComboBackground;
            }
            set
            {
                OnPropertyChanged(ref _KeyComboBackground, value);
            }
        }

        /// <summary>
        /// Shared by Scroll, ScrollUpToggle and ScrollDownToggle, so whichever of them was set last
        /// decides the colour. For example, setting ScrollUpToggle true and then ScrollDownToggle
        /// false leaves the brush LightGray even though scrolling up is still selected.
        /// </summary>
        private Brush _ScrollBackground = Brushes.LightGray;
        public Brush ScrollBackground
        {
            get
            {
                return _ScrollBackground;
            }
            set
            {
                OnPropertyChanged(ref _ScrollBackground, value);
            }
        }

        /// <summary>
        /// Only the Move setter writes this brush.
        /// </summary>
        private Brush _MoveBackground = Brushes.LightGray;
        public Brush MoveBackground
        {
            get
            {
                return _MoveBackground;
            }
            set
            {
                OnPropertyChanged(ref _MoveBackground, value);
            }
        }

        /// <summary>
        /// Only the MoveRelative setter writes this brush; the MMoveRelativeToggle mouse mode does
        /// not touch it.
        /// </summary>
        private Brush _MoveRelativeBackground = Brushes.LightGray;
        public Brush MoveRelativeBackground
        {
            get
            {
                return _MoveRelativeBackground;
            }
            set
            {
                OnPropertyChanged(ref _MoveRelativeBackground, value);
            }
        }
        #endregion

        #region PressAndRelease, PressAndHold, Release and KeyCombo ToggleButtons
        /// <summary>
        /// Holds the localized display text of the chosen key action, not a key code. Each key-type
        /// setter fills it from its own resource key when switched on. Nothing here clears it when
        /// a toggle is switched off, so after UncheckAllKeyTypes it still shows the last chosen
        /// type.
        /// </summary>
        private string _KeyType = string.Empty;
        public string KeyType
        {
            get
            {
                return _KeyType;
            }
            set
            {
                OnPropertyChanged(ref _KeyType, value);
            }
        }

        /// <summary>
        /// Press-and-release is the only key type here that shows the key-lock option, the delay
        /// box and the repeat control together.
        /// </summary>
        private bool _PressAndReleaseToggle = false;
        public bool PressAndReleaseToggle
        {
            get
            {
                return _PressAndReleaseToggle;
            }
            set
            {
                OnPropertyChanged(ref _PressAndReleaseToggle, value);

                // The condition reads the property back after OnPropertyChanged, so it sees
                // whatever that call left in the field. A false assignment skips the block
                // entirely and leaves the other flags as they were.
                if (PressAndReleaseToggle)
                {
                    // FindResource throws if the key is missing from the application resources, so
                    // each resource key used in this file must exist in the loaded dictionaries or
                    // the setter fails partway through.
                    KeyType = Application.Current.FindResource("K_PressAndReleaseToggle").ToString();
                    ShowKeyLock = true;
                    ShowKeyComboBtns = false;
                    ShowDelayBox = true;
                    ShowRepeat = true;
                    // Clearing the six modifier toggles keeps a modifier chosen under an earlier
                    // key type from carrying over into this one.
                    DisableKeyLocks();
                }
            }
        }

        /// <summary>
        /// Press-and-hold turns off the key lock and both reset options along with hiding them, so
        /// no hidden lock setting is kept for this key type.
        /// </summary>
        private bool _PressAndHoldToggle = false;
        public bool PressAndHoldToggle
        {
            get
            {
                return _PressAndHoldToggle;
            }
            set
            {
                // Unlike the press-and-release setter, this one also replaces HelpContent.
                // Switching from here to press-and-release therefore leaves the hold help text on
                // screen.
                OnPropertyChanged(ref _PressAndHoldToggle, value);

                if (PressAndHoldToggle)
                {
                    KeyType = Application.Current.FindResource("K_PressAndHoldToggle").ToString();
                    ShowKeyLock = false;
                    KeyLockStatus = false;
                    ResetAllKeyMonitors = false;
                    ResetAllCmdLocks = false;
                    ShowKeyComboBtns = false;
                    ShowDelayBox = false;
                    ShowRepeat = false;
                    DisableKeyLocks();
                    // string.Format with no arguments only turns doubled braces into single ones;
                    // a resource string containing a placeholder such as {0} would throw
                    // FormatException here.
                    HelpContent = string.Format(Application.Current.FindResource("K_HelpReleaseHold").ToString());
                }
            }
        }

        /// <summary>
        /// Release sets the same flags as press-and-hold and differs only in KeyType and the help
        /// resource.
        /// </summary>
        private bool _ReleaseToggle = false;
        public bool ReleaseToggle
        {
            get
            {
                return _ReleaseToggle;
            }
            set
            {
                OnPropertyChanged(ref _ReleaseToggle, value);

                if (ReleaseToggle)
                {
                    KeyType = Application.Current.FindResource("K_ReleaseToggle").ToString();
                    ShowKeyLock = false;
                    KeyLockStatus = false;
                    ResetAllKeyMonitors = false;
                    ResetAllCmdLocks = false;
                    ShowKeyComboBtns = false;
                    ShowDelayBox = false;
                    ShowRepeat = false;
                    DisableKeyLocks();
                    HelpContent = Application.Current.FindResource("K_HelpReleaseKey").ToString();
                }
            }
        }

        /// <summary>
        /// Key-combo mode shows the combo buttons and the delay box but hides repeat. Unlike the
        /// other key types, it does not call DisableKeyLocks, so modifier toggles chosen before the
        /// switch stay set.
        /// </summary>
        private bool _KeyComboToggle = false;
        public bool KeyComboToggle
        {
            get
            {
                return _KeyComboToggle;
            }
            set
            {
                OnPropertyChanged(ref _KeyComboToggle, value);
                if (KeyComboToggle)
                {
                    KeyType = Application.Current.FindResource("K_KeyComboToggle").ToString();
                    // The key lock and both reset options are cleared, not just hidden, as in the
                    // hold and release modes.
                    ShowKeyLock = false;
                    KeyLockStatus = false;
                    ResetAllKeyMonitors = false;
                    ResetAllCmdLocks = false;
                    ShowKeyComboBtns = true;
                    ShowDelayBox = true;
                    ShowRepeat = false;
                    HelpContent = string.Format(Application.Current.FindResource("K_HelpKeyCombo").ToString());
                    // In add mode the previously selected key is emptied so the combo starts from
                    // nothing; in any other mode the existing selection is kept for editing.
                    if (AddModeActive)
                    {
                        ESelectedKey = string.Empty;
                    }

                    // After this, the key editor is always active while key-combo mode is on. The
                    // guard only skips the assignment when the editor is already active.
                    if (!IsEditKeyActive)
                    {
                        IsEditKeyActive = true;
                    }
                }
            }
        }
        #endregion

        #region Scroll, Move and MoveRelative ToggleButtons...
        /// <summary>
        /// Selecting scroll shows the scroll box and repeat and hides the mouse buttons, move box,
        /// delay box and key lock. The brush gives the button its highlight.
        /// </summary>
        private bool _Scroll = false;
        public bool Scroll
        {
            get
            {
                return _Scroll;
            }
            set
            {
                OnPropertyChanged(ref _Scroll, value);
                if (Scroll)
                {
                    ScrollBackground = Brushes.CornflowerBlue;
                    ShowKeyLock = false;
                    ShowMouseBtns = false;
                    ShowMouseMoveBox = false;
                    ShowScrollBox = true;
                    ShowDelayBox = false;
                    ShowRepeat = true;
                }
                else
                {
                    // Clearing scroll only resets the highlight; the visibility flags stay as the
                    // true branch left them until another toggle changes them.
                    ScrollBackground = Brushes.LightGray;
                }
            }
        }

        /// <summary>
        /// Move and MoveRelative set identical visibility flags and differ only in which brush they
        /// highlight. Neither touches ShowRepeat, so it keeps the value from the last toggle that
        /// set it.
        /// </summary>
        private bool _Move = false;
        public bool Move
        {
            get
            {
                return _Move;
            }
            set
            {
                OnPropertyChanged(ref _Move, value);
                if (Move)
                {
                    // Shows the coordinate entry box in place of the mouse buttons and scroll box.
                    MoveBackground = Brushes.CornflowerBlue;
                    ShowKeyLock = false;
                    ShowMouseBtns = false;
                    ShowMouseMoveBox = true;
                    ShowScrollBox = false;
                    ShowDelayBox = false;
                }
                else
                {
                    MoveBackground = Brushes.LightGray;
                }
            }
        }

        /// <summary>
        /// Clearing this toggle resets only MoveRelativeBackground; the move box stays visible.
        /// </summary>
        private bool _MoveRelative = false;
        public bool MoveRelative
        {
            get
            {
                return _MoveRelative;
            }
            set
            {
                OnPropertyChanged(ref _MoveRelative, value);
                if (MoveRelative)
                {
                    MoveRelativeBackground = Brushes.CornflowerBlue;
                    ShowKeyLock = false;
                    ShowMouseBtns = false;
                    ShowMouseMoveBox = true;
                    ShowScrollBox = false;
                    ShowDelayBox = false;
                }
                else
                {
                    MoveRelativeBackground = Brushes.LightGray;
                }
            }
        }

        /// <summary>
        /// The scroll-direction toggles clear any shown error message when chosen. This presumably
        /// dismisses an earlier complaint about a missing direction, but the code itself only hides
        /// the message.
        /// </summary>
        private bool _ScrollUpToggle = false;
        public bool ScrollUpToggle
        {
            get
            {
                return _ScrollUpToggle;
            }
            set
            {
                OnPropertyChanged(ref _ScrollUpToggle, value);
                if (ScrollUpToggle)
                {
                    // This writes the brush that Scroll also uses, so choosing a direction also
                    // highlights the scroll button.
                    ScrollBackground = Brushes.CornflowerBlue;
                    ShowErrorMessage = false;
                }
                else
                {
                    ScrollBackground = Brushes.LightGray;
                }
            }
        }

        /// <summary>
        /// Mirrors ScrollUpToggle. Nothing here makes the two directions exclusive, so both can be
        /// true at once.
        /// </summary>
        private bool _ScrollDownToggle = false;
        public bool ScrollDownToggle
        {
            get
            {
                return _ScrollDownToggle;
            }
            set
            {
                OnPropertyChanged(ref _ScrollDownToggle, value);
                if (ScrollDownToggle)
                {
                    ScrollBackground = Brushes.CornflowerBlue;
                    ShowErrorMessage = false;
                }
                else
                {
                    ScrollBackground = Brushes.LightGray;
                }
            }
        }

        /// <summary>
        /// Clears all six left/right Shift, Alt and Ctrl toggles through their setters so that
        /// bound controls receive the change. Those setters have no other side effects.
        /// </summary>
        private void DisableKeyLocks()
        {
            LShiftToggle = false;
            RShiftToggle = false;
            LAltToggle = false;
            RAltToggle = false;
            LCtrlToggle = false;
            RCtrlToggle = false;
        }

        /// <summary>
        /// Clears every keyboard action type. Because the key-type setters act only on true, this
        /// does not reset KeyType, HelpContent or any visibility flags.
        /// </summary>
        private void UncheckAllKeyTypes()
        {
            PressAndReleaseToggle = false;
            ReleaseToggle = false;
            PressAndHoldToggle = false;
            KeyComboToggle = false;
        }

        /// <summary>
        /// Clears all nine mouse action types through their setters. As with the key types, only
        /// the stored values change; MouseType, labels and instructions keep their last values.
        /// </summary>
        private void UncheckAllMouseTypes()
        {
            MPressAndReleaseToggle = false;
            MPressAndHoldToggle = false;
            MReleaseToggle = false;
            MScrollToggle = false;
            MMoveAbsoluteToggle = false;
            MMoveRelativeToggle = false;
            MMoveandRecenterToggle = false;
            MPTPToggle = false;
            MMARToggle = false;
        }
        #endregion

        #region Mouse Options and Adjusting  ToggleButtons...    
        /// <summary>
        /// Starts true; nothing in this section changes it.
        /// </summary>
        private bool _MouseButtonsEnabled = true;
        public bool MouseButtonsEnabled
        {
            get
            {
                return _MouseButtonsEnabled;
            }
            set
            {
                OnPropertyChanged(ref _MouseButtonsEnabled, value);
            }
        }

        /// <summary>
        /// Receives either a DesignerText constant or a localized resource string, depending on
        /// which mouse toggle set it. Code that compares it must match the same source: the
        /// point-to-point setter, for example, compares it with the LMI_PTPInc resource text.
        /// </summary>
        private string _MouseType = string.Empty;
        public string MouseType
        {
            get
            {
                return _MouseType;
            }
            set
            {
                OnPropertyChanged(ref _MouseType, value);
            }
        }

        /// <summary>
        /// Turning scale info on only replaces HelpContent; turning it off leaves the scale help
        /// text in place.
        /// </summary>
        private bool _ScaleInfoToggle = false;
        public bool ScaleInfoToggle
        {
            get
            {
                return _ScaleInfoToggle;
            }
            set
            {
                OnPropertyChanged(ref _ScaleInfoToggle, value);
                if (ScaleInfoToggle)
                {
                    HelpContent = string.Format(Application.Current.FindResource("HScaleInfo").ToString());
                }
            }
        }

        /// <summary>
        /// The press-and-release, press-and-hold and release mouse setters share one layout: mouse
        /// buttons shown, scroll, move, record and scale controls hidden. They differ in delay and
        /// repeat visibility, labels and text.
        /// </summary>
        private bool _MPressAndReleaseToggle = false;
        public bool MPressAndReleaseToggle
        {
            get
            {
                return _MPressAndReleaseToggle;
            }
            set
            {
                OnPropertyChanged(ref _MPressAndReleaseToggle, value);

                if (MPressAndReleaseToggle)
                {
                    // The three button types take MouseType from DesignerText constants rather
                    // than from resources, so their MouseType text does not change with the
                    // resource language.
                    MouseType = DesignerText.MousePressAndRelease;
                    MouseLabel = Application.Current.FindResource("L_Button").ToString();
                    ShowMouseTypes = false;
                    ShowMouseLock = false;
                    ShowMouseBtns = true;
                    ShowScrollBox = false;
                    ShowMouseMoveBox = false;
                    ShowMouseRecBox = false;
                    ShowAbsMouseRecBtn = false;
                    ShowDelayBox = true;
                    ShowScaleAdjust = false;
                    ShowScaleAdjustEnd = false;
                    ShowMouseRepeat = true;
                    ShowMouseInstructions = true;
                    MouseInstructions = string.Format(Application.Current.FindResource("LMI_ReturnFormat").ToString());
                    HelpContent = Application.Current.FindResource("M_PressAndReleaseToggle").ToString();

                    // In edit mode an existing entry is being changed, so the back and add buttons
                    // are hidden; otherwise both are shown so the new action can be added or
                    // abandoned. The other mouse setters repeat this split with their own extra
                    // flags.
                    if (EditModeActive)
                    {
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        ShowMouseAddBtn = true;
                    }
                }
            }
        }

        /// <summary>
        /// The label switches to the key-state text, and delay and repeat are hidden because a hold
        /// has no timing of its own here.
        /// </summary>
        private bool _MPressAndHoldToggle = false;
        public bool MPressAndHoldToggle
        {
            get
            {
                return _MPressAndHoldToggle;
            }
            set
            {
                OnPropertyChanged(ref _MPressAndHoldToggle, value);
                if (MPressAndHoldToggle)
                {
                    MouseType = DesignerText.MousePressAndHold;
                    MouseLabel = Application.Current.FindResource("L_KeyState").ToString();
                    ShowMouseTypes = false;
                    ShowMouseLock = false;
                    // KeyLockStatus is forced off here and in the release setter, but the
                    // press-and-release setter leaves it as it was.
                    KeyLockStatus = false;
                    ShowMouseBtns = true;
                    ShowScrollBox = false;
                    ShowMouseMoveBox = false;
                    ShowMouseRecBox = false;
                    ShowAbsMouseRecBtn = false;
                    ShowDelayBox = false;
                    ShowScaleAdjust = false;
                    ShowScaleAdjustEnd = false;
                    ShowMouseRepeat = false;
                    ShowMouseInstructions = true;
                    MouseInstructions = string.Format(Application.Current.FindResource("LMI_HoldFormat").ToString());
                    HelpContent = Application.Current.FindResource("M_PressAndHoldToggle").ToString();
                    if (EditModeActive)
                    {
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        ShowMouseAddBtn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Release sets the same flags as press-and-hold but uses the button label and the release
        /// instructions and help.
        /// </summary>
        private bool _MReleaseToggle = false;
        public bool MReleaseToggle
        {
            get
            {
                return _MReleaseToggle;
            }
            set
            {
                OnPropertyChanged(ref _MReleaseToggle, value);
                if (MReleaseToggle)
                {
                    MouseType = DesignerText.MouseRelease;
                    MouseLabel = Application.Current.FindResource("L_Button").ToString();
                    ShowMouseTypes = false;
                    ShowMouseLock = false;
                    KeyLockStatus = false;
                    ShowMouseBtns = true;
                    ShowScrollBox = false;
                    ShowMouseMoveBox = false;
                    ShowMouseRecBox = false;
                    ShowAbsMouseRecBtn = false;
                    ShowDelayBox = false;
                    ShowScaleAdjust = false;
                    ShowScaleAdjustEnd = false;
                    ShowMouseRepeat = false;
                    ShowMouseInstructions = true;
                    MouseInstructions = string.Format(Application.Current.FindResource("LMI_ReleaseFormat").ToString());
                    HelpContent = Application.Current.FindResource("M_ReleaseToggle").ToString();

                    if (EditModeActive)
                    {
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        ShowMouseAddBtn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Scroll and the movement setters below first clear the left, right and middle
        /// mouse-button choices, because these modes use no button. The button-based setters above
        /// do not clear them.
        /// </summary>
        private bool _MScrollToggle = false;
        public bool MScrollToggle
        {
            get
            {
                return _MScrollToggle;
            }
            set
            {
                OnPropertyChanged(ref _MScrollToggle, value);
                if (MScrollToggle)
                {
                    // Running MouseSingleChk before the other flags matters: clearing MMouseToggle
                    // sets ShowMouseLock false, and this setter then sets ShowMouseLock false
                    // again, so the end state is the same either way.
                    MouseSingleChk();
                    // MouseType comes from the keyboard resource K_ScrollToggle, so scroll shares
                    // its display text with the keyboard side.
                    MouseType = Application.Current.FindResource("K_ScrollToggle").ToString();
                    MouseLabel = Application.Current.FindResource("L_Direction").ToString();
                    ShowMouseTypes = false;
                    ShowKeyLock = false;
                    ShowMouseLock = false;
                    KeyLockStatus = false;
                    ShowMouseBtns = false;
                    ShowScrollBox = true;
                    ShowMouseMoveBox = false;
                    ShowMouseRecBox = false;
                    ShowAbsMouseRecBtn = false;
                    ShowDelayBox = false;
                    ShowScaleAdjust = false;
                    ShowScaleAdjustEnd = false;
                    ShowMouseInstructions = true;
                    // Unlike the button types, scroll sets no ShowMouseRepeat, so repeat
                    // visibility stays as the previous mouse mode left it.
                    MouseInstructions = string.Format(Application.Current.FindResource("LMI_ScrollFormat").ToString());
                    HelpContent = string.Format(Application.Current.FindResource("M_ScrollToggle").ToString());
                    if (EditModeActive)
                    {
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        ShowMouseAddBtn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Absolute move works in two steps. When adding, it shows the record box and the
        /// press-to-record instruction so a position can be captured. When editing, it shows the
        /// coordinate box and the record button so the stored position can be changed or
        /// recaptured.
        /// </summary>
        private bool _MMoveAbsoluteToggle = false;
        public bool MMoveAbsoluteToggle
        {
            get
            {
                return _MMoveAbsoluteToggle;
            }
            set
            {
                OnPropertyChanged(ref _MMoveAbsoluteToggle, value);
                if (MMoveAbsoluteToggle)
                {
                    MouseSingleChk();
                    // MouseType here takes the LMI_MoveAbsoluteFormat resource text.
                    MouseType = Application.Current.FindResource("LMI_MoveAbsoluteFormat").ToString();
                    MouseLabel = Application.Current.FindResource("L_Position").ToString();
                    ShowMouseTypes = false;
                    ShowMouseLock = false;
                    ShowKeyLock = false;
                    KeyLockStatus = false;
                    ShowMouseBtns = false;
                    ShowScrollBox = false;
                    ShowScaleAdjust = false;
                    ShowScaleAdjustEnd = false;
                    ShowMouseInstructions = true;
                    if (EditModeActive)
                    {
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = true;
                        ShowMouseRecBox = false;
                        ShowAbsMouseRecBtn = true;
                        MouseInstructions = Application.Current.FindResource("M_KRecordActivePos").ToString();
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        // The add button stays hidden in both branches. Adding happens after the
                        // recording step, which is handled outside this setter.
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = false;
                        ShowMouseRecBox = true;
                        ShowAbsMouseRecBtn = false;
                        MouseInstructions = string.Format(Application.Current.FindResource("M_KRecordPress").ToString());
                    }
                    ShowDelayBox = false;
                    HelpContent = string.Format(Application.Current.FindResource("M_MoveAbsToggle").ToString());
                }
            }
        }

        /// <summary>
        /// Relative move shows the scale-adjust controls with the ScaleAdjust caption but not the
        /// end scale. In add mode it starts recording; in edit mode it shows the move box.
        /// </summary>
        private bool _MMoveRelativeToggle = false;
        public bool MMoveRelativeToggle
        {
            get
            {
                return _MMoveRelativeToggle;
            }
            set
            {
                OnPropertyChanged(ref _MMoveRelativeToggle, value);
                if (MMoveRelativeToggle)
                {
                    MouseSingleChk();
                    MouseType = Application.Current.FindResource("LMI_MoveRelativeFormat").ToString();
                    MouseLabel = Application.Current.FindResource("L_MoveRelative").ToString();
                    ShowMouseTypes = false;
                    // This early false is overwritten by both branches below, so in add mode the
                    // back button ends up visible.
                    ShowMouseBackBtn = false;
                    ScaleText = Application.Current.FindResource("ScaleAdjust").ToString();
                    ShowMouseLock = false;
                    ShowKeyLock = false;
                    KeyLockStatus = false;
                    ShowMouseBtns = false;
                    ShowAbsMouseRecBtn = false;
                    ShowScrollBox = false;
                    ShowMouseInstructions = true;
                    ShowScaleAdjust = true;
                    ShowScaleAdjustEnd = false;
                    // The edit branch leaves ShowDelayBox and HelpContent as they were; only the
                    // add branch below hides the delay box and sets the relative-move help.
                    if (EditModeActive)
                    {
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = true;
                        ShowMouseRecBox = false;
                        MouseInstructions = string.Format(Application.Current.FindResource("M_KRecordEdit").ToString());
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = false;
                        ShowMouseRecBox = true;
                        MouseInstructions = string.Format(Application.Current.FindResource("BRM_KRecordStart").ToString());
                        ShowDelayBox = false;
                        HelpContent = string.Format(Application.Current.FindResource("M_MoveRelToggle").ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Move-and-recenter differs from relative move in its label, MouseType and recording
        /// prompt. It also hides the delay box in both modes, and in edit mode it hides the scale
        /// controls that were just shown.
        /// </summary>
        private bool _MMoveandRecenterToggle = false;
        public bool MMoveandRecenterToggle
        {
            get
            {
                return _MMoveandRecenterToggle;
            }
            set
            {
                OnPropertyChanged(ref _MMoveandRecenterToggle, value);
                if (MMoveandRecenterToggle)
                {
                    MouseSingleChk();
                    MouseType = Application.Current.FindResource("LMI_MoveandRecenter").ToString();
                    MouseLabel = Application.Current.FindResource("L_MoveandRecenter").ToString();
                    ShowMouseTypes = false;
                    ScaleText = Application.Current.FindResource("ScaleAdjust").ToString();
                    ShowMouseLock = false;
                    ShowKeyLock = false;
                    KeyLockStatus = false;
                    ShowMouseBtns = false;
                    ShowAbsMouseRecBtn = false;
                    ShowScrollBox = false;
                    ShowMouseInstructions = true;
                    ShowScaleAdjustEnd = false;
                    // ShowScaleAdjust is set true here, and the edit branch then turns it back
                    // off, so scale adjustment appears only while adding.
                    ShowScaleAdjust = true;
                    if (EditModeActive)
                    {
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = true;
                        ShowMouseRecBox = false;
                        ShowScaleAdjust = false;
                        ShowScaleAdjustEnd = false;
                        MouseInstructions = string.Format(Application.Current.FindResource("M_KRecordEdit").ToString());
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = false;
                        ShowMouseRecBox = true;
                        MouseInstructions = string.Format(Application.Current.FindResource("MMAR_KRecordStart").ToString());
                        // Reuses the relative-move help resource rather than a recenter-specific
                        // one.
                        HelpContent = string.Format(Application.Current.FindResource("M_MoveRelToggle").ToString());
                    }
                    ShowDelayBox = false;
                }
            }
        }

        /// <summary>
        /// Point-to-point is the only mouse mode here that shows both the start and end scale
        /// controls; the caption uses ScaleStart instead of ScaleAdjust.
        /// </summary>
        private bool _MPTPToggle = false;
        public bool MPTPToggle
        {
            get
            {
                return _MPTPToggle;
            }
            set
            {
                OnPropertyChanged(ref _MPTPToggle, value);
                if (MPTPToggle)
                {
                    MouseSingleChk();
                    MouseLabel = Application.Current.FindResource("L_PointToPoint").ToString();
                    ShowMouseTypes = false;
                    ScaleText = Application.Current.FindResource("ScaleStart").ToString();
                    ShowMouseLock = false;
                    ShowKeyLock = false;
                    KeyLockStatus = false;
                    ShowMouseBtns = false;
                    ShowScrollBox = false;
                    ShowMouseInstructions = true;
                    ShowAbsMouseRecBtn = false;
                    ShowScaleAdjust = true;
                    ShowScaleAdjustEnd = true;
                    if (EditModeActive)
                    {
                        // In edit mode the current MouseType decides the variant. If it already
                        // holds the incremental text, it stays incremental; any other value,
                        // including an empty string, becomes the single variant. For example,
                        // editing an entry whose MouseType is the LMI_PTPSingle text keeps it
                        // single.
                        if (MouseType == Application.Current.FindResource("LMI_PTPInc").ToString())
                        {
                            MouseType = Application.Current.FindResource("LMI_PTPInc").ToString();
                        }
                        else
                        {
                            MouseType = Application.Current.FindResource("LMI_PTPSingle").ToString();
                        }
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = true;
                        ShowMouseRecBox = false;
                        ShowMouseInstructions = true;
                        MouseInstructions = string.Format(Application.Current.FindResource("M_KRecordEdit").ToString());
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        // A new point-to-point action always starts as the incremental variant.
                        MouseType = Application.Current.FindResource("LMI_PTPInc").ToString();
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = false;
                        ShowMouseRecBox = true;
                        MouseInstructions = string.Format(Application.Current.FindResource("PTP_KRecordStart").ToString());
                        HelpContent = string.Format(Application.Current.FindResource("PTP_KRecordHelp").ToString());
                    }
                    ShowDelayBox = false;
                }
            }
        }

        /// <summary>
        /// This mode shows the scale adjust without the end scale and takes its MouseType from the
        /// M_MMAR resource in both edit and add mode.
        /// </summary>
        private bool _MMARToggle = false;
        public bool MMARToggle
        {
            get
            {
                return _MMARToggle;
            }
            set
            {
                OnPropertyChanged(ref _MMARToggle, value);
                if (MMARToggle)
                {
                    MouseSingleChk();
                    MouseLabel = Application.Current.FindResource("L_MMAR").ToString();
                    ShowMouseTypes = false;
                    ScaleText = Application.Current.FindResource("ScaleAdjust").ToString();
                    ShowMouseLock = false;
                    ShowKeyLock = false;
                    KeyLockStatus = false;
                    ShowMouseBtns = false;
                    ShowScrollBox = false;
                    ShowMouseInstructions = true;
                    ShowAbsMouseRecBtn = false;
                    ShowScaleAdjust = true;
                    ShowScaleAdjustEnd = false;
                    MouseType = Application.Current.FindResource("M_MMAR").ToString();
                    // This true is kept in edit mode and overwritten with false in add mode, where
                    // the record box replaces the move box.
                    ShowMouseMoveBox = true;
                    if (EditModeActive)
                    {
                        ShowMouseBackBtn = false;
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = true;
                        ShowMouseRecBox = false;
                        ShowScaleAdjust = true;
                        ShowScaleAdjustEnd = false;
                        MouseInstructions = string.Format(Application.Current.FindResource("M_KRecordEdit").ToString());
                    }
                    else
                    {
                        ShowMouseBackBtn = true;
                        ShowMouseAddBtn = false;
                        ShowMouseMoveBox = false;
                        ShowMouseRecBox = true;
                        MouseInstructions = string.Format(Application.Current.FindResource("MMAR_KRecordStart").ToString());
                        HelpContent = string.Format(Application.Current.FindResource("HMMARHelp").ToString());
                    }
                    ShowDelayBox = false;
                }
            }
        }
        # endregion

        #region Keyboard Locks...
        /// <summary>
        /// The six modifier toggles just store their values. DisableKeyLocks clears them whenever
        /// press-and-release, press-and-hold or release is chosen.
        /// </summary>
        private bool _LShiftToggle = false;
        public bool LShiftToggle
        {
            get
            {
                return _LShiftToggle;
            }
            set
            {
                OnPropertyChanged(ref _LShiftToggle, value);
            }
        }

        private bool _RShiftToggle = false;
        public bool RShiftToggle
        {
            get
            {
                return _RShiftToggle;
            }
            set
            {
                OnPropertyChanged(ref _RShiftToggle, value);
            }
        }

        private bool _LAltToggle = false;
        public bool LAltToggle
        {
            get
            {
                return _LAltToggle;
            }
            set
            {
                OnPropertyChanged(ref _LAltToggle, value);
            }
        }

        private bool _RAltToggle = false;
        public bool RAltToggle
        {
            get
            {
                return _RAltToggle;
            }
            set
            {
                OnPropertyChanged(ref _RAltToggle, value);
            }
        }

        private bool _LCtrlToggle = false;
        public bool LCtrlToggle
        {
            get
            {
                return _LCtrlToggle;
            }
            set
            {
                OnPropertyChanged(ref _LCtrlToggle, value);
            }
        }

        private bool _RCtrlToggle = false;
        public bool RCtrlToggle
        {
            get
            {
                return _RCtrlToggle;
            }
            set
            {
                OnPropertyChanged(ref _RCtrlToggle, value);
            }
        }
        #endregion

        #region Mouse Button Locks...
        /// <summary>
        /// Choosing the left or right mouse button always hides the mouse-lock option; clearing
        /// either one leaves it unchanged.
        /// </summary>
        private bool _LMouseToggle = false;
        public bool LMouseToggle
        {
            get
            {
                return _LMouseToggle;
            }
            set
            {
                OnPropertyChanged(ref _LMouseToggle, value);
                if (LMouseToggle)
                {
                    ShowMouseLock = false;
                }
            }
        }

        private bool _RMouseToggle = false;
        public bool RMouseToggle
        {
            get
            {
                return _RMouseToggle;
            }
            set
            {
                OnPropertyChanged(ref _RMouseToggle, value);
                if (RMouseToggle)
                {
                    ShowMouseLock = false;
                }
            }
        }

        /// <summary>
        /// The mouse lock is shown only while the middle button is set and press-and-release is the
        /// active mouse type. For example, middle plus press-and-hold gives false, middle plus
        /// press-and-release gives true, and clearing the middle button always gives false.
        /// </summary>
        private bool _MMouseToggle = false;
        public bool MMouseToggle
        {
            get
            {
                return _MMouseToggle;
            }
            set
            {
                OnPropertyChanged(ref _MMouseToggle, value);
                if (MMouseToggle)
                {
                    // MPressAndReleaseToggle is read at the moment the middle button changes, so
                    // switching the mouse type afterwards does not recompute the lock here.
                    if (!MPressAndReleaseToggle)
                    {
                        ShowMouseLock = false;
                    }
                    else
                    {
                        ShowMouseLock = true;
                    }
                }
                else
                {
                    ShowMouseLock = false;
                }
            }
        }

        /// <summary>
        /// Clears the left, right and middle button toggles through their setters. Clearing the
        /// middle one always hides the mouse lock, so any mode that calls this starts with the lock
        /// hidden.
        /// </summary>
        private void MouseSingleChk()
        {
            LMouseToggle = false;
            RMouseToggle = false;
            MMouseToggle = false;
        }
        #endregion

        #region Other ViewModel Props...
        /// <summary>
        /// The text of the help panel. Each toggle replaces it as a whole, and none of them clears
        /// it, so it keeps the last help shown until another setter writes it.
        /// </summary>
        private string _HelpContent = string.Empty;
        public string HelpContent
        {
            get
            {
                return _HelpContent;
            }
            set
            {
                OnPropertyChanged(ref _HelpContent, value);
            }
        }

        /// <summary>
        /// ShowHelp and HideCmdHelp only store their values; nothing in this section reads them or
        /// sets them.
        /// </summary>
        private bool _ShowHelp = false;
        public bool ShowHelp
        {
            get
            {
                return _ShowHelp;
            }
            set
            {
                OnPropertyChanged(ref _ShowHelp, value);
            }
        }

        private bool _HideCmdHelp = false;
        public bool HideCmdHelp
        {
            get
            {
                return _HideCmdHelp;
            }
            set
            {
                OnPropertyChanged(ref _HideCmdHelp, value);
            }
        }
        #endregion
    }
}
