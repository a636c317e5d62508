/*
 * Holds the bindable state of the plugin designer screen: command objects, collection views over
 * plugins, command sets, categories, commands and modes, and the flags that decide which panels,
 * buttons, icons, tips and help texts the view shows. Most setters store the value through
 * OnPropertyChanged and stop there. The rest then cascade into other properties, so assigning one
 * value such as ESelectedCmd or XBoxToggle rewrites a group of visibility flags and HelpContent in
 * a fixed order. The controller toggles start a connection check, the listening flags build 100 ms
 * DispatcherTimers that poll Xbox or joystick input, and IsEditKeyActive attaches and removes a
 * global keyboard hook. Side effects run after the OnPropertyChanged call on every assignment, so
 * assigning an unchanged value repeats them.
 */
namespace PluginDesigner.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO.Compression;
    using System.Management;
    using System.Speech.Synthesis;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using InputManager;
    using NAudio.Wave;
    using PluginDesigner.Models;
    using SharpDX.DirectInput;
    using SharpDX.XInput;
    using SimpleWPF.ViewModels;

    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Commands bound by the editor view. The setters are private, so only this partial class
        /// can assign them. They raise no change notification, so a binding only picks up the
        /// command the property holds when the binding reads it.
        /// </summary>
        public ICommand AddCmdCommand { get; private set; }

        public ICommand DeleteCmdCommand { get; private set; }

        public ICommand EditCmdCommand { get; private set; }

        public ICommand SaveCmdCommand { get; private set; }

        public ICommand SaveDupCmdCommand { get; private set; }

        public ICommand CancelCmdCommand { get; private set; }

        public ICommand NewCmdCommand { get; private set; }

        /// <summary>
        /// The Add* commands each sit beside a matching *ActionButtonEnabled flag further down.
        /// Nothing in these properties links a command's CanExecute to those flags.
        /// </summary>
        public ICommand AddKeyCommand { get; private set; }

        public ICommand AddMouseCommand { get; private set; }

        public ICommand AddMp3Command { get; private set; }

        public ICommand AddHoldCommand { get; private set; }

        public ICommand AddSendTextCommand { get; private set; }

        public ICommand AddLoadAppCommand { get; private set; }

        public ICommand AddChangeModeCommand { get; private set; }

        public ICommand AddReverseCommand { get; private set; }

        public ICommand AddExecuteCommand { get; private set; }

        public ICommand AddLoadWebsiteCommand { get; private set; }

        /// <summary>
        /// The browse commands and PasteCommand are plain command slots like the ones above; their
        /// behaviour lives in the command objects assigned to them.
        /// </summary>
        public ICommand BrowseForAppCommand { get; private set; }

        public ICommand BrowseForMp3Command { get; private set; }

        public ICommand PasteCommand { get; private set; }

        /// <summary>
        /// Each collection view wraps an underlying collection for WPF, which adds filtering,
        /// sorting and a current item. A setter replaces the whole view and notifies the binding.
        /// Filtering applied to an existing view does not pass through these setters.
        /// </summary>
        public ICollectionView GPView
        {
            get
            { 
                return gpView;
            }

            set
            {
                // OnPropertyChanged receives the backing field by ref so it can store the new
                // value there, and the getter returns that field directly.
                OnPropertyChanged(ref this.gpView, value, "GPView");
            }
        }

        public ICollectionView CmdSetView
        {
            get
            {
                return cmdSetView;
            }

            set
            {
                OnPropertyChanged(ref this.cmdSetView, value, "CmdSetView");
            }
        }

        public ICollectionView CatView
        {
            get
            {
                return catView;
            }

            set
            {
                OnPropertyChanged(ref this.catView, value, "CatView");
            }
        }

        public ICollectionView CmdView
        {
            get
            {
                return cmdView;
            }

            set
            {
                OnPropertyChanged(ref this.cmdView, value, "CmdView");
            }
        }

        public ICollectionView RevCmdView
        {
            get
            {
                return revCmdView;
            }

            set
            {
                OnPropertyChanged(ref this.revCmdView, value, "RevCmdView");
            }
        }

        public ICollectionView ExcCmdView
        {
            get
            {
                return excCmdView;
            }

            set
            {
                OnPropertyChanged(ref this.excCmdView, value, "ExcCmdView");
            }
        }

        public ICollectionView ModeView
        {
            get
            {
                return modeView;
            }

            set
            {
                OnPropertyChanged(ref this.modeView, value, "ModeView");
            }
        }

        public ICollectionView ModeTypesView
        {
            get
            {
                return modeTypesView;
            }

            set
            {
                OnPropertyChanged(ref this.modeTypesView, value, "ModeTypesView");
            }
        }

        /// <summary>
        /// A plain stored string with no side effects when assigned.
        /// </summary>
        public string LastSelectedCmd
        {
            get
            {
                return lastSelectedCmd;
            }

            set
            {
                OnPropertyChanged(ref this.lastSelectedCmd, value, "LastSelectedCmd");
            }
        }

        /// <summary>
        /// Selecting a command recomputes every action button, header, tip and icon flag from the
        /// lock state and the command's own flags.
        /// </summary>
        public ECommand ESelectedCmd
        {
            get
            {
                return selectedCmd;
            }

            set
            {
                // The value is stored first, because every check below reads ESelectedCmd rather
                // than the incoming value.
                OnPropertyChanged(ref this.selectedCmd, value, "ESelectedCmd");

                // A null selection changes nothing else, so the flags keep whatever the previous
                // selection left behind.
                if (ESelectedCmd != null)
                {
                    // While WGI is locked, only the action buttons and header are hidden and the
                    // lock tip is shown. The four icon flags keep their previous values.
                    if (IsWGILocked == true)
                    {
                        ShowActionButtons = false;
                        ShowNewActionHeader = false;
                        // string.Format with string.Empty fills any {0} placeholder in the
                        // resource with empty text. A resource without placeholders comes back
                        // unchanged, but a stray unmatched brace would make Format throw.
                        TipMessage = string.Format(Properties.Resources.WGINoCommandsMessage, string.Empty);
                        ShowTipMessage = true;
                    }
                    else
                    {
                        // The branch starts with everything visible and the tip hidden. The checks
                        // below can only switch items off, except for the duplicate icon in the
                        // change-mode block.
                        ShowNewActionHeader = true;
                        ShowActionButtons = true;
                        ShowCopyToIcon = true;
                        ShowRevCmdIcon = true;
                        ShowSimCmdIcon = true;
                        ShowDuplicateCmdIcon = true;
                        ShowTipMessage = false;

                        // While a sim command is being edited, all four icons are hidden, and the
                        // loop, reverse, change-mode and execute checks are skipped entirely.
                        if (IsSimCmdEditActive == true)
                        {
                            HelpContent = string.Format(Properties.Resources.HelpContentSimCMDEdit, string.Empty);
                            ShowSimCmdIcon = false;
                            ShowRevCmdIcon = false;
                            ShowCopyToIcon = false;
                            ShowDuplicateCmdIcon = false;
                        }
                        else
                        {
                            HelpContent = string.Format(Properties.Resources.HelpContentGetStarted, string.Empty);

                            // A loop lock hides the action buttons and header and replaces the
                            // get-started help that was set just above.
                            if (IsLoopLocked())
                            {
                                this.TipMessage = string.Format(Properties.Resources.LoopTipMessage, string.Empty);
                                ShowTipMessage = true;
                                ShowActionButtons = false;
                                ShowNewActionHeader = false;
                                this.HelpContent = string.Format(Properties.Resources.HelpContentLoop, string.Empty);
                            }

                            // These checks run in sequence and later ones override earlier ones.
                            // For example, a command with both HasRevCmd and HasChangeMode ends
                            // with the reverse tip shown, all action buttons hidden and
                            // ShowDuplicateCmdIcon true, because the change-mode block runs last
                            // and turns the duplicate icon back on.
                            if (ESelectedCmd.HasSimCmds == true)
                            {
                                ShowRevCmdIcon = false;
                            }

                            // A reverse command overwrites any loop tip in TipMessage, but
                            // HelpContent keeps the loop help if the loop lock also applied.
                            if (ESelectedCmd.HasRevCmd == true)
                            {
                                TipMessage = string.Format(Properties.Resources.ReverseTipMessage, string.Empty);
                                ShowTipMessage = true;
                                ShowActionButtons = false;
                                ShowNewActionHeader = false;
                                ShowCopyToIcon = false;
                                ShowSimCmdIcon = false;
                                ShowRevCmdIcon = false;
                                ShowDuplicateCmdIcon = false;
                            }

                            // Change-mode commands keep only the duplicate icon and do not touch
                            // the tip.
                            if (ESelectedCmd.HasChangeMode == true)
                            {
                                ShowActionButtons = false;
                                ShowNewActionHeader = false;
                                ShowCopyToIcon = false;
                                ShowSimCmdIcon = false;
                                ShowRevCmdIcon = false;
                                ShowDuplicateCmdIcon = true;
                            }

                            // The execute lock only hides the reverse icon. Like the other checks,
                            // it never shows anything again.
                            if (IsExecuteLocked())
                            {
                                ShowRevCmdIcon = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selecting no controller input clears the press/hold/release toggles, the chosen Xbox and
        /// joystick buttons and the button type, hides the button box and error, and shows the
        /// none-selected help. Setting it false changes nothing else.
        /// </summary>
        public bool NoneToggle
        {
            get
            {
                return noneToggle;
            }

            set
            {
                OnPropertyChanged(ref this.noneToggle, value, "NoneToggle");

                if (NoneToggle == true)
                {
                    ShowCBBBox = false;
                    ShowErrorMessage = false;
                    ReleaseTypeToggle = false;
                    HoldTypeToggle = false;
                    PressTypeToggle = false;
                    CBBXboxButton = string.Empty;
                    CBBJoyButton = string.Empty;
                    BtnType = string.Empty;
                    HelpContent = string.Format(Properties.Resources.HelpContentNoneSelected, string.Empty);
                }
            }
        }

        public bool TogglesEnabled
        {
            get
            {
                return togglesEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.togglesEnabled, value, "TogglesEnabled");
            }
        }

        /// <summary>
        /// The three *ToggleEnabled flags are written by XBoxConnected, Joy1Connected and
        /// Joy2Connected below, and they have no side effects of their own.
        /// </summary>
        public bool XBoxToggleEnabled
        {
            get
            {
                return xBoxToggleEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.xBoxToggleEnabled, value, "XBoxToggleEnabled");
            }
        }

        public bool Joy1ToggleEnabled
        {
            get
            {
                return joy1ToggleEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.joy1ToggleEnabled, value, "Joy1ToggleEnabled");
            }
        }

        public bool Joy2ToggleEnabled
        {
            get
            {
                return joy2ToggleEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.joy2ToggleEnabled, value, "Joy2ToggleEnabled");
            }
        }

        /// <summary>
        /// Turning the Xbox toggle on checks which controllers are connected and switches the
        /// button box to its Xbox controls. Turning it off clears the chosen Xbox button.
        /// </summary>
        public bool XBoxToggle
        {
            get
            {
                return xBoxToggle;
            }

            set
            {
                OnPropertyChanged(ref this.xBoxToggle, value, "XBoxToggle");

                if (XBoxToggle == true)
                {
                    // The returned task is discarded rather than awaited, so the setter carries on
                    // without waiting for the check. Any exception the check ends with stays in
                    // that task and is not seen here.
                    _ = CheckConnectedControllersAsync();
                    ShowErrorMessage = false;
                    ShowCBBBox = true;
                    ShowJoystickKey = false;
                    ShowJoystickRecBtn = false;
                    ShowJoystickStopBtn = false;
                    // The Xbox key and record button are shown and the joystick controls are
                    // hidden. Both stop buttons start hidden.
                    ShowXboxKey = true;
                    ShowXboxRecBtn = true;
                    ShowXboxStopBtn = false;
                    HelpContent = string.Format(Properties.Resources.HelpContentXbox, string.Empty);
                }
                else
                {
                    // Turning the toggle off hides the button box but leaves the ShowXbox* flags
                    // as they were. It also overwrites HelpContent even if another toggle set it.
                    ShowCBBBox = false;
                    ShowErrorMessage = false;
                    CBBXboxButton = string.Empty;
                    HelpContent = string.Format(Properties.Resources.HelpContentNoneSelected, string.Empty);
                }
            }
        }

        /// <summary>
        /// After each assignment, XBoxToggleEnabled equals the connected state. A disconnected
        /// controller therefore disables the toggle but does not switch XBoxToggle off.
        /// </summary>
        public bool XBoxConnected
        {
            get
            {
                return xBoxConnected;
            }

            set
            {
                OnPropertyChanged(ref this.xBoxConnected, value, "XBoxConnected");
                if (XBoxConnected == true)
                {
                    XBoxToggleEnabled = true;
                }
                else
                {
                    XBoxToggleEnabled = false;
                }
            }
        }

        /// <summary>
        /// Holds the chosen Xbox button text. It is emptied by NoneToggle and by switching
        /// XBoxToggle off.
        /// </summary>
        public string CBBXboxButton
        {
            get
            {
                return cBBXboxButton;
            }

            set
            {
                OnPropertyChanged(ref this.cBBXboxButton, value, "CBBXboxButton");
            }
        }

        /// <summary>
        /// The SharpDX XInput controller in use, with Index holding its XInput UserIndex slot.
        /// </summary>
        public Controller ActiveXboxController
        {
            get
            {
                return activeXboxController;
            }

            set
            {
                OnPropertyChanged(ref this.activeXboxController, value, "ActiveXboxController");
            }
        }

        public UserIndex Index
        {
            get
            {
                return index;
            }

            set
            {
                OnPropertyChanged(ref this.index, value, "Index");
            }
        }

        /// <summary>
        /// The ShowXbox* flags are set by the Xbox and joystick toggles. Nothing in these
        /// properties shows the stop button.
        /// </summary>
        public bool ShowXboxStopBtn
        {
            get
            {
                return showXboxStopBtn;
            }

            set
            {
                OnPropertyChanged(ref this.showXboxStopBtn, value, "ShowXboxStopBtn");
            }
        }

        public bool ShowXboxRecBtn
        {
            get
            {
                return showXboxRecBtn;
            }

            set
            {
                OnPropertyChanged(ref this.showXboxRecBtn, value, "ShowXboxRecBtn");
            }
        }

        public bool ShowXboxKey
        {
            get
            {
                return showXboxKey;
            }

            set
            {
                OnPropertyChanged(ref this.showXboxKey, value, "ShowXboxKey");
            }
        }

        /// <summary>
        /// The joystick 1 toggle mirrors the Xbox toggle but shows the joystick key and record
        /// button and hides the Xbox controls. It also uses the Xbox help text.
        /// </summary>
        public bool Joy1Toggle
        {
            get
            {
                return joy1Toggle;
            }

            set
            {
                OnPropertyChanged(ref this.joy1Toggle, value, "Joy1Toggle");

                if (Joy1Toggle == true)
                {
                    // Same fire-and-forget connection check as the Xbox toggle.
                    _ = CheckConnectedControllersAsync();
                    ShowErrorMessage = false;
                    ShowCBBBox = true;
                    ShowJoystickKey = true;
                    ShowJoystickRecBtn = true;
                    ShowJoystickStopBtn = false;
                    ShowXboxKey = false;
                    ShowXboxRecBtn = false;
                    ShowXboxStopBtn = false;
                    HelpContent = string.Format(Properties.Resources.HelpContentXbox, string.Empty);
                }
                else
                {
                    ShowCBBBox = false;
                    ShowErrorMessage = false;
                    // CBBJoyButton is shared by both joystick toggles, so switching either one off
                    // clears the button chosen for the other.
                    CBBJoyButton = string.Empty;
                    HelpContent = string.Format(Properties.Resources.HelpContentNoneSelected, string.Empty);
                }
            }
        }

        /// <summary>
        /// Identical to Joy1Toggle apart from its own backing field. Both write the same shared
        /// joystick flags and button text.
        /// </summary>
        public bool Joy2Toggle
        {
            get
            {
                return joy2Toggle;
            }

            set
            {
                OnPropertyChanged(ref this.joy2Toggle, value, "Joy2Toggle");

                if (Joy2Toggle == true)
                {
                    _ = CheckConnectedControllersAsync();
                    ShowErrorMessage = false;
                    ShowCBBBox = true;
                    ShowJoystickKey = true;
                    ShowJoystickRecBtn = true;
                    ShowJoystickStopBtn = false;
                    ShowXboxKey = false;
                    ShowXboxRecBtn = false;
                    ShowXboxStopBtn = false;
                    HelpContent = string.Format(Properties.Resources.HelpContentXbox, string.Empty);
                }
                else
                {
                    ShowCBBBox = false;
                    ShowErrorMessage = false;
                    CBBJoyButton = string.Empty;
                    HelpContent = string.Format(Properties.Resources.HelpContentNoneSelected, string.Empty);
                }
            }
        }

        /// <summary>
        /// Joy1ToggleEnabled follows the connected state after each assignment, in the same way as
        /// XBoxConnected.
        /// </summary>
        public bool Joy1Connected
        {
            get
            {
                return joy1Connected;
            }

            set
            {
                OnPropertyChanged(ref this.joy1Connected, value, "Joy1Connected");
                if (Joy1Connected == true)
                {
                    Joy1ToggleEnabled = true;
                }
                else
                {
                    Joy1ToggleEnabled = false;
                }
            }
        }

        /// <summary>
        /// The same mirroring applies for the second joystick.
        /// </summary>
        public bool Joy2Connected
        {
            get
            {
                return joy2Connected;
            }

            set
            {
                OnPropertyChanged(ref this.joy2Connected, value, "Joy2Connected");
                if (Joy2Connected == true)
                {
                    Joy2ToggleEnabled = true;
                }
                else
                {
                    Joy2ToggleEnabled = false;
                }
            }
        }

        public string CBBJoyButton
        {
            get
            {
                return cBBJoyButton;
            }

            set
            {
                OnPropertyChanged(ref this.cBBJoyButton, value, "CBBJoyButton");
            }
        }

        /// <summary>
        /// The DirectInput joysticks for slots 1 and 2, stored without side effects. Joy1Index and
        /// Joy2Index are plain integers kept alongside them.
        /// </summary>
        public Joystick ActiveJoystick1
        {
            get
            {
                return activeJoystick1;
            }

            set
            {
                OnPropertyChanged(ref this.activeJoystick1, value, "ActiveJoystick1");
            }
        }

        public Joystick ActiveJoystick2
        {
            get
            {
                return activeJoystick2;
            }

            set
            {
                OnPropertyChanged(ref this.activeJoystick2, value, "ActiveJoystick2");
            }
        }

        public int Joy1Index
        {
            get
            {
                return joy1Index;
            }

            set
            {
                OnPropertyChanged(ref this.joy1Index, value, "Joy1Index");
            }
        }

        public int Joy2Index
        {
            get
            {
                return joy2Index;
            }

            set
            {
                OnPropertyChanged(ref this.joy2Index, value, "Joy2Index");
            }
        }

        public bool ShowJoystickStopBtn
        {
            get
            {
                return showJoystickStopBtn;
            }

            set
            {
                OnPropertyChanged(ref this.showJoystickStopBtn, value, "ShowJoystickStopBtn");
            }
        }

        public bool ShowJoystickRecBtn
        {
            get
            {
                return showJoystickRecBtn;
            }

            set
            {
                OnPropertyChanged(ref this.showJoystickRecBtn, value, "ShowJoystickRecBtn");
            }
        }

        public bool ShowJoystickKey
        {
            get
            {
                return showJoystickKey;
            }

            set
            {
                OnPropertyChanged(ref this.showJoystickKey, value, "ShowJoystickKey");
            }
        }

        /// <summary>
        /// BtnType is only cleared to empty here, by NoneToggle.
        /// </summary>
        public string BtnType
        {
            get
            {
                return btnType;
            }

            set
            {
                OnPropertyChanged(ref this.btnType, value, "BtnType");
            }
        }

        /// <summary>
        /// The press, hold and release toggles have no side effects. NoneToggle resets all three to
        /// false.
        /// </summary>
        public bool PressTypeToggle
        {
            get
            {
                return pressTypeToggle;
            }

            set
            {
                OnPropertyChanged(ref this.pressTypeToggle, value, "PressTypeToggle");
            }
        }

        public bool HoldTypeToggle
        {
            get
            {
                return holdTypeToggle;
            }

            set
            {
                OnPropertyChanged(ref this.holdTypeToggle, value, "HoldTypeToggle");
            }
        }

        public bool ReleaseTypeToggle
        {
            get
            {
                return releaseTypeToggle;
            }

            set
            {
                OnPropertyChanged(ref this.releaseTypeToggle, value, "ReleaseTypeToggle");
            }
        }

        /// <summary>
        /// Replacing the list notifies the binding, but adding or removing items on the
        /// List&lt;Guid&gt; raises no notification.
        /// </summary>
        public List<Guid> GUIDList
        {
            get
            {
                return guidList;
            }

            set
            {
                OnPropertyChanged(ref this.guidList, value, "GUIDList");
            }
        }

        /// <summary>
        /// Starting to listen builds a timer that polls the Xbox controller. Stopping it halts that
        /// timer.
        /// </summary>
        public bool ListeningForXBox
        {
            get
            {
                return listeningForXBox;
            }

            set
            {
                this.OnPropertyChanged(ref this.listeningForXBox, value, "ListeningForXBox");
                if (ListeningForXBox == true)
                {
                    // Each true assignment creates a fresh timer that ticks every 100 ms, about
                    // ten polls a second. DispatcherTimer raises Tick on the dispatcher thread it
                    // was created on, so the tick handler can update bound properties directly.
                    XBoxPollTimer = new DispatcherTimer
                    {
                        Interval = TimeSpan.FromMilliseconds(100),
                    };
                    XBoxPollTimer.Tick += this.XboxListenTick;
                    XBoxPollTimer.Start();
                }
                else
                {
                    // Setting false stops the timer currently held in XBoxPollTimer. The timer
                    // stays subscribed and referenced.
                    XBoxPollTimer.Stop();
                }
            }
        }

        public bool ListeningForJoy1
        {
            get
            {
                return listeningForJoy1;
            }

            set
            {
                this.OnPropertyChanged(ref this.listeningForJoy1, value, "ListeningForJoy1");

                // The same 100 ms polling pattern is used for joystick 1, with JoyListenTick as
                // the handler.
                if (ListeningForJoy1 == true)
                {
                    Joy1PollTimer = new DispatcherTimer
                    {
                        Interval = TimeSpan.FromMilliseconds(100),
                    };
                    Joy1PollTimer.Tick += this.JoyListenTick;
                    Joy1PollTimer.Start();
                }
                else
                {
                    Joy1PollTimer.Stop();
                }
            }
        }

        public bool ListeningForJoy2
        {
            get
            {
                return listeningForJoy2;
            }

            set
            {
                this.OnPropertyChanged(ref this.listeningForJoy2, value, "ListeningForJoy2");

                if (ListeningForJoy2 == true)
                {
                    Joy2PollTimer = new DispatcherTimer
                    {
                        Interval = TimeSpan.FromMilliseconds(100),
                    };
                    // The lambda drops the sender and event arguments and calls triJoystick_Tick.
                    // A lambda subscription cannot be removed with -=, so stopping the timer is
                    // the only way to silence it.
                    Joy2PollTimer.Tick += (s, e) => this.triJoystick_Tick();
                    Joy2PollTimer.Start();
                }
                else
                {
                    Joy2PollTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Checking import shows the import button and the import/export help. Unchecking hides the
        /// button but leaves HelpContent unchanged.
        /// </summary>
        public bool IsImportChecked
        {
            get
            {
                return isImportChecked;
            }

            set
            {
                OnPropertyChanged(ref this.isImportChecked, value, "IsImportChecked");

                if (IsImportChecked == true)
                {
                    ShowImportButton = true;
                    // This resource is assigned as written, without the string.Format pass used
                    // elsewhere, so any placeholder in it stays visible.
                    HelpContent = Properties.Resources.HelpContentImportExport;
                }
                else
                {
                    ShowImportButton = false;
                }
            }
        }

        public string ImportExportPath
        {
            get
            {
                return importExportPath;
            }

            set
            {
                OnPropertyChanged(ref this.importExportPath, value, "ImportExportPath");
            }
        }

        public bool ShowImportCmdSetView
        {
            get
            {
                return showImportCmdSetView;
            }

            set
            {
                OnPropertyChanged(ref this.showImportCmdSetView, value, "ShowImportCmdSetView");
            }
        }

        public bool ShowExportCmdSetView
        {
            get
            {
                return showExportCmdSetView;
            }

            set
            {
                OnPropertyChanged(ref this.showExportCmdSetView, value, "ShowExportCmdSetView");
            }
        }

        public bool ShowImportButton
        {
            get
            {
                return showImportButton;
            }

            set
            {
                OnPropertyChanged(ref this.showImportButton, value, "ShowImportButton");
            }
        }

        /// <summary>
        /// A plain stored index with no range check in its setter.
        /// </summary>
        public int SelectedActionIndex
        {
            get
            {
                return selectedActionIndex;
            }

            set
            {
                OnPropertyChanged(ref this.selectedActionIndex, value, "SelectedActionIndex");
            }
        }

        public string ScaleText
        {
            get
            {
                return scaleText;
            }

            set
            {
                OnPropertyChanged(ref this.scaleText, value, "ScaleText");
            }
        }

        public string MouseLabel
        {
            get
            {
                return mouseLabel;
            }

            set
            {
                OnPropertyChanged(ref this.mouseLabel, value, "MouseLabel");
            }
        }

        /// <summary>
        /// Assigning the search text only stores it. No filter is applied from this setter.
        /// </summary>
        public string SearchText
        {
            get
            {
                return searchText;
            }

            set
            {
                this.OnPropertyChanged(ref this.searchText, value, "SearchText");
            }
        }

        /// <summary>
        /// Turning key editing on hides the edit button and starts a global keyboard hook that
        /// delivers KeyUp to KeyPressed and KeyDown to KeyDown. Turning it off reverses both steps.
        /// </summary>
        public bool IsEditKeyActive
        {
            get
            {
                return isEditKeyActive;
            }

            set
            {
                OnPropertyChanged(ref this.isEditKeyActive, value, "IsEditKeyActive");
                if (IsEditKeyActive == true)
                {
                    ShowKeyEditBtn = false;

                    // The handlers are attached before the hook is installed so the first key
                    // event reaches them. On the false path the hook is removed before they are
                    // detached. Each true adds one subscription per handler and each false removes
                    // one, so the two must alternate for each key to arrive exactly once.
                    KeyboardHook.KeyUp += this.KeyPressed;
                    KeyboardHook.KeyDown += this.KeyDown;
                    KeyboardHook.InstallHook();
                }
                else
                {
                    ShowKeyEditBtn = true;

                    KeyboardHook.UninstallHook();
                    KeyboardHook.KeyUp -= this.KeyPressed;
                    KeyboardHook.KeyDown -= this.KeyDown;
                }
            }
        }

        /// <summary>
        /// ShowDeletePlugin follows this check box after each assignment.
        /// </summary>
        public bool IsDeletePluginChecked
        {
            get
            {
                return isDeletePluginChecked;
            }

            set
            {
                OnPropertyChanged(ref this.isDeletePluginChecked, value, "IsDeletePluginChecked");

                if (IsDeletePluginChecked == true)
                {
                    ShowDeletePlugin = true;
                }
                else
                {
                    ShowDeletePlugin = false;
                }
            }
        }

        /// <summary>
        /// ShowDeleteCmdSet follows this check box after each assignment.
        /// </summary>
        public bool IsDeleteCmdSetChecked
        {
            get
            {
                return isDeleteCmdSetChecked;
            }

            set
            {
                OnPropertyChanged(ref this.isDeleteCmdSetChecked, value, "IsDeleteCmdSetChecked");

                if (IsDeleteCmdSetChecked == true)
                {
                    ShowDeleteCmdSet = true;
                }
                else
                {
                    ShowDeleteCmdSet = false;
                }
            }
        }

        /// <summary>
        /// Choosing a plugin filters the command sets by that plugin's GPName through
        /// FilterViewByText. Assigning null applies no filter change, so the last filter stays in
        /// place.
        /// </summary>
        public GPDetail FilterCommandSetbyPlugin
        {
            get
            {
                return filterCommandSetbyPlugin;
            }

            set
            {
                OnPropertyChanged(ref this.filterCommandSetbyPlugin, value, "FilterCommandSetbyPlugin");

                if (FilterCommandSetbyPlugin != null)
                {
                    FilterViewByText(FilterCommandSetbyPlugin.GPName);
                }
            }
        }

        /// <summary>
        /// The three return-to-coordinate action values are stored without side effects.
        /// </summary>
        public ECommand.EAction ReturnToCords
        {
            get
            {
                return returnToCords;
            }

            set
            {
                OnPropertyChanged(ref this.returnToCords, value, "ReturnToCords");
            }
        }

        public ECommand.EAction ReturnToCordsStart
        {
            get
            {
                return this.returnToCordsStart;
            }

            set
            {
                OnPropertyChanged(ref this.returnToCordsStart, value, "ReturnToCordsStart");
            }
        }

        public ECommand.EAction ReturnToCordsEnd
        {
            get
            {
                return this.returnToCordsEnd;
            }

            set
            {
                OnPropertyChanged(ref this.returnToCordsEnd, value, "ReturnToCordsEnd");
            }
        }

        public string SuccessMessage
        {
            get
            {
                return this.successMessage;
            }

            set
            {
                OnPropertyChanged(ref this.successMessage, value, "SuccessMessage");
            }
        }

        public string MouseInstructions
        {
            get
            {
                return this.mouseInstructions;
            }

            set
            {
                OnPropertyChanged(ref this.mouseInstructions, value, "MouseInstructions");
            }
        }

        /// <summary>
        /// Stored as given. The setter applies no range check.
        /// </summary>
        public int ECDelay
        {
            get
            {
                return this.eCDelay;
            }

            set
            {
                OnPropertyChanged(ref this.eCDelay, value, "ECDelay");
            }
        }

        /// <summary>
        /// XScale, YScale, XScaleEnd and YScaleEnd are four independent doubles, and none of their
        /// setters recalculates another value.
        /// </summary>
        public double XScale
        {
            get
            {
                return this.xScale;
            }

            set
            {
                OnPropertyChanged(ref this.xScale, value, "XScale");
            }
        }

        public double YScale
        {
            get
            {
                return this.yScale;
            }

            set
            {
                OnPropertyChanged(ref this.yScale, value, "YScale");
            }
        }

        public double XScaleEnd
        {
            get
            {
                return this.xScaleEnd;
            }

            set
            {
                OnPropertyChanged(ref this.xScaleEnd, value, "XScaleEnd");
            }
        }

        public double YScaleEnd
        {
            get
            {
                return this.yScaleEnd;
            }

            set
            {
                OnPropertyChanged(ref this.yScaleEnd, value, "YScaleEnd");
            }
        }

        /// <summary>
        /// The *ActionButtonEnabled flags are plain storage. Nothing in these properties sets them.
        /// </summary>
        public bool SendTextActionButtonEnabled
        {
            get
            {
                return this.sendTextActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.sendTextActionButtonEnabled, value, "SendTextActionButtonEnabled");
            }
        }

        public bool LaunchWebActionButtonEnabled
        {
            get
            {
                return this.launchWebActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.launchWebActionButtonEnabled, value, "LaunchWebActionButtonEnabled");
            }
        }

        public bool LoadAppActionButtonEnabled
        {
            get
            {
                return this.loadAppActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.loadAppActionButtonEnabled, value, "LoadAppActionButtonEnabled");
            }
        }

        public bool AudioActionButtonEnabled
        {
            get
            {
                return this.audioActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.audioActionButtonEnabled, value, "AudioActionButtonEnabled");
            }
        }

        public bool WaitActionButtonEnabled
        {
            get
            {
                return this.waitActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.waitActionButtonEnabled, value, "WaitActionButtonEnabled");
            }
        }

        public bool MouseActionButtonEnabled
        {
            get
            {
                return this.mouseActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.mouseActionButtonEnabled, value, "MouseActionButtonEnabled");
            }
        }

        public bool KeyActionButtonEnabled
        {
            get
            {
                return this.keyActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.keyActionButtonEnabled, value, "KeyActionButtonEnabled");
            }
        }

        public bool ChangeToActionButtonEnabled
        {
            get
            {
                return this.changeToActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.changeToActionButtonEnabled, value, "ChangeToActionButtonEnabled");
            }
        }

        public bool ECActionButtonEnabled
        {
            get
            {
                return this.eCActionButtonEnabled;
            }

            set
            {
                OnPropertyChanged(ref this.eCActionButtonEnabled, value, "ECActionButtonEnabled");
            }
        }

        /// <summary>
        /// MoveFromMousePointToggle and UnLockAdjustArrows only store their value.
        /// </summary>
        public bool MoveFromMousePointToggle
        {
            get
            {
                return this.moveFromMousePointToggle;
            }

            set
            {
                OnPropertyChanged(ref this.moveFromMousePointToggle, value, "MoveFromMousePointToggle");
            }
        }

        public bool UnLockAdjustArrows
        {
            get
            {
                return this.unLockAdjustArrows;
            }

            set
            {
                OnPropertyChanged(ref this.unLockAdjustArrows, value, "UnLockAdjustArrows");
            }
        }

        /// <summary>
        /// Checking this sets the KeyType label and the reset help. Unchecking leaves both as they
        /// were.
        /// </summary>
        public bool ResetAllKeyMonitors
        {
            get
            {
                return this.resetAllKeyMonitors;
            }

            set
            {
                OnPropertyChanged(ref this.resetAllKeyMonitors, value, "ResetAllKeyMonitors");

                if (ResetAllKeyMonitors == true)
                {
                    KeyType = Properties.Resources.ResetKeyMonitors;
                    HelpContent = string.Format(Properties.Resources.HelpContentResetMonitors, string.Empty);
                }
            }
        }

        /// <summary>
        /// This works like ResetAllKeyMonitors, but uses the lock-commands label and the
        /// reset-locks help.
        /// </summary>
        public bool ResetAllCmdLocks
        {
            get
            {
                return this.resetAllCmdLocks;
            }

            set
            {
                OnPropertyChanged(ref this.resetAllCmdLocks, value, "ResetAllCmdLocks");

                if (ResetAllCmdLocks == true)
                {
                    KeyType = Properties.Resources.LockCommandsButton;
                    HelpContent = string.Format(Properties.Resources.HelpContentResetLocks, string.Empty);
                }
            }
        }

        /// <summary>
        /// Both states rewrite HelpContent, so toggling this always replaces whatever help was
        /// showing.
        /// </summary>
        public bool IsRandomMp3Checked
        {
            get
            {
                return this.isRandomMp3Checked;
            }

            set
            {
                this.OnPropertyChanged(ref this.isRandomMp3Checked, value, "IsRandomMp3Checked");

                if (IsRandomMp3Checked == true)
                {
                    HelpContent = string.Format(Properties.Resources.HelpContentRandomSoundViz, string.Empty);
                }
                else
                {
                    HelpContent = string.Format(Properties.Resources.HelpContentSoundViz, string.Empty);
                }
            }
        }

        /// <summary>
        /// This has no side effects. ESelectedCmd and KeyLockStatus read it only when they are
        /// assigned, so changing it does not refresh icons that were already computed until
        /// ESelectedCmd is set again.
        /// </summary>
        public bool IsSimCmdEditActive
        {
            get
            {
                return this.isSimCmdEditActive;
            }

            set
            {
                OnPropertyChanged(ref this.isSimCmdEditActive, value, "IsSimCmdEditActive");
            }
        }

        /// <summary>
        /// Checking shows the clear-monitors help. Unchecking assigns the get-started resource
        /// directly, without string.Format.
        /// </summary>
        public bool IsClearKeyMonitorsChecked
        {
            get
            {
                return this.isClearKeyMonitorsChecked;
            }

            set
            {
                OnPropertyChanged(ref this.isClearKeyMonitorsChecked, value, "IsClearKeyMonitorsChecked");

                if (IsClearKeyMonitorsChecked == true)
                {
                    HelpContent = string.Format(Properties.Resources.HelpContentClearKeyMonitors, string.Empty);
                }
                else
                {
                    HelpContent = Properties.Resources.HelpContentGetStarted;
                }
            }
        }

        /// <summary>
        /// Locking in a key or mouse point is refused while a sim command is being edited. Either
        /// way, the help for the active view is shown.
        /// </summary>
        public bool KeyLockStatus
        {
            get
            {
                return this.keyLockStatus;
            }

            set
            {
                OnPropertyChanged(ref this.keyLockStatus, value, "KeyLockStatus");

                if (KeyLockStatus == true)
                {
                    // The mouse view is checked first, so if both views are shown the key branch
                    // never runs. If neither is shown, only the value is stored.
                    if (ShowMouseView == true)
                    {
                        if (IsSimCmdEditActive == true)
                        {
                            // Assigning false re-enters this setter, which stops after storing
                            // because its block only runs for true. Control then returns here and
                            // still sets HelpContent. For example, with ShowMouseView and
                            // IsSimCmdEditActive both true, the lock ends false, the error is
                            // shown and the mouse points help is displayed.
                            KeyLockStatus = false;
                            ShowErrorMessage = true;
                            ErrorMessage = Properties.Resources.ErrorMessageNoSimCmdMouse;
                        }

                        HelpContent = string.Format(Properties.Resources.HelpContentMousePoints, string.Empty);
                    }
                    else if (ShowKeyView == true)
                    {
                        if (IsSimCmdEditActive == true)
                        {
                            KeyLockStatus = false;
                            ShowErrorMessage = true;
                            // The key branch reuses the same no-sim-command mouse error resource
                            // as the mouse branch.
                            ErrorMessage = Properties.Resources.ErrorMessageNoSimCmdMouse;
                        }

                        HelpContent = string.Format(Properties.Resources.HelpContentKeyAddition, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// ODDIsActive and IsModChecked are plain flags with no side effects.
        /// </summary>
        public bool ODDIsActive
        {
            get
            {
                return this.oDDIsActive;
            }

            set
            {
                OnPropertyChanged(ref this.oDDIsActive, value, "ODDIsActive");
            }
        }

        public bool IsModChecked
        {
            get
            {
                return isModChecked;
            }

            set
            {
                OnPropertyChanged(ref this.isModChecked, value, "IsModChecked");
            }
        }

        /// <summary>
        /// Written by KeyLockStatus when a lock is refused, together with ShowErrorMessage.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                OnPropertyChanged(ref this.errorMessage, value, "ErrorMessage");
            }
        }

        /// <summary>
        /// ESelectedCmd writes this from the WGI, loop and reverse resources, setting
        /// ShowTipMessage alongside it.
        /// </summary>
        public string TipMessage
        {
            get
            {
                return this.tipMessage;
            }

            set
            {
                this.OnPropertyChanged(ref this.tipMessage, value, "TipMessage");
            }
        }
    }
}
