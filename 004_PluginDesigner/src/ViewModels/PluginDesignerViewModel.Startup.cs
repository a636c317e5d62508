/*
 * Sets up the plugin designer's starting state and handles the first step of adding an action. The
 * constructor loads the default plugin file only to find the first mode's details, then loads that
 * mode's own file and fills the collections from it. It then wraps those collections in views,
 * sets the panel flags and binds every command property to a handler. Last, it picks a starting
 * command and action and may start the listening timer. Two one-shot timers defer work: one starts
 * listening after half a second, the other plays an error sound after two seconds. OnNewAction
 * resets the editor fields for the action type a button names.
 */
using AudioPlaybackEngine = PluginManager.ECORE.AudioPlaybackEngine;
using PluginDesigner.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Threading;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using SimpleWPF.Navigation;
using System.IO;
using System.Windows;
using PluginDesigner.ECORE;
using PluginDesigner.Helpers;
using PluginDesigner.Models;
using PluginDesigner.Services;
using SharpDX.DirectInput;
using SharpDX.XInput;
using InputManager;

namespace PluginDesigner.ViewModels
{
	public partial class PluginDesignerViewModel : NavigationViewModelBase
	{
		/// <summary>
		/// The constructor loads two files through this one instance and reads details and commands
		/// from it after each load, so the GetGPDetails and GetECommands calls must follow their
		/// LoadDaXML call.
		/// </summary>
		public DataService data = new DataService();

		private DirectInput directInput = new DirectInput();

		public bool IsListening = false;

		/// <summary>
		/// Chains to the NavigationStore constructor, whose body runs before the statements below.
		/// </summary>
		public PluginDesignerViewModel() : this(NavigationStore.Default)
		{
			// The sound engine of the plugin manager plays every cue at the volume of these settings.
			PluginManager.SettingsStore.ESettings = new PluginManager.ECORE.ESettings();
			// No controller counts as connected at startup.
			this.TogglesEnabled = true;
			this.Joy1Connected = false;
			this.Joy2Connected = false;
			this.XBoxConnected = false;
			this.joystickHelper = new JoystickHelper();
			this.GUIDList = new List<Guid>();
			this.LastCords = new List<string>();
			// Runs only once: it is started at the end of the constructor when ODD is active, and
			// its tick handler stops it.
			this.oddStartTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500.0) };
			this.oddStartTimer.Tick += new EventHandler(this.OnOddStartTimerTick);
			// Two seconds per Start, and one sound each time, because its tick handler stops it
			// after playing.
			this.keyErrorTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(2000.0) };
			this.keyErrorTimer.Tick += new EventHandler(this.OnKeyErrorTimerTick);
			// Key down goes to KeyDown and key up goes to KeyPressed; the delegates are kept in
			// fields rather than created where they are used.
			this._keyDownHandler = new KeyboardHook.KeyDownEventHandler(this.KeyDown);
			this._keyUpHandler = new KeyboardHook.KeyUpEventHandler(this.KeyPressed);
			this._dialogService = new WindowDialogService();
			// The collections must exist before LoadGPDetails, LoadCmds, LoadCats and
			// LoadModeTypes fill them below.
			this.ECommands = new ObservableCollection<ECommand>();
			this.GPDetails = new ObservableCollection<GPDetail>();
			this.InstalledPlugins = new ObservableCollection<GPDetail>();
			this.Modes = new ObservableCollection<GPDetail>();
			this.ModeTypes = new ObservableCollection<ModeModel>();
			this.ECategories = new ObservableCollection<Category>();
			this.SelectedModeECategories = new ObservableCollection<Category>();
			this.TempECommands = new ObservableCollection<ECommand>();
			this.CmdSets = new ObservableCollection<GPDetail>();
			// The default plugin file is read only to find which plugin and mode to open next.
			this.data.LoadDaXML(Globals.DefaultPluginFile);
			this.LoadGPDetails(this.data.GetGPDetails());
			// Needs at least one detail; ElementAt(0) throws ArgumentOutOfRangeException on an
			// empty collection.
			this.ModeBeingEdited = this.GPDetails.ElementAt(0);
			// With GPName "Flight", ModeType "Combat" and ModeName "Main", the path is
			// PluginsDirectory\Flight\Combat\Main, and the next line appends the mode file
			// extension.
			string modeFile = Path.Combine(Globals.PluginsDirectory, this.ModeBeingEdited.GPName, this.ModeBeingEdited.ModeType, this.ModeBeingEdited.ModeName);
			modeFile += Resources.ModeFileExtension;
			this.data.LoadDaXML(modeFile);
			// Cleared first so the details from the default file are not kept beside those of the
			// mode file.
			this.GPDetails.Clear();
			this.LoadGPDetails(this.data.GetGPDetails());
			this.LoadCmds(this.data.GetECommands());
			// Taken again because the list now holds the mode file's details and not the default
			// file's.
			this.ModeBeingEdited = this.GPDetails.ElementAt(0);
			this.LoadCats(this.GetCategoryList());
			this.LoadModeTypes(this.GetModeTypesList());
			// Each view has its own CollectionViewSource, so CmdView, RevCmdView and ExcCmdView
			// share ECommands but keep their own current item, sort and filter.
			this.CmdView = (CollectionView)new CollectionViewSource { Source = this.ECommands }.View;
			this.OnPropertyChanged(Resources.CmdViewProperty);
			// The list holds all of the mode's commands. The sort is set after the property change
			// is raised; the bound list refreshes when it is applied.
			this.CmdView.SortDescriptions.Add(new SortDescription(Resources.CmdSortProperty, ListSortDirection.Ascending));
			this.CatView = (CollectionView)new CollectionViewSource { Source = this.ECategories }.View;
			this.OnPropertyChanged(Resources.CatViewProperty);
			this.ModeTypesView = (CollectionView)new CollectionViewSource { Source = this.ModeTypes }.View;
			this.OnPropertyChanged(Resources.ModeTypesViewProperty);
			this.RevCmdView = (CollectionView)new CollectionViewSource { Source = this.ECommands }.View;
			this.OnPropertyChanged(Resources.RevCmdViewProperty);
			this.ExcCmdView = (CollectionView)new CollectionViewSource { Source = this.ECommands }.View;
			this.OnPropertyChanged(Resources.ExcCmdViewProperty);
			this.ModeView = (CollectionView)new CollectionViewSource { Source = this.Modes }.View;
			this.OnPropertyChanged(Resources.ModeViewProperty);
			// CmdSetView and GPView both show InstalledPlugins, each through its own view.
			this.CmdSetView = (CollectionView)new CollectionViewSource { Source = this.InstalledPlugins }.View;
			this.OnPropertyChanged(Resources.CmdSetViewProperty);
			this.GPView = (CollectionView)new CollectionViewSource { Source = this.InstalledPlugins }.View;
			this.OnPropertyChanged(Resources.GPViewProperty);
			// The command set options panel starts closed in both cases; only plugins other than
			// the default plugin get the button that opens it.
			if (this.ModeBeingEdited.GPName == Resources.DefaultPluginName)
			{
				this.ShowCmdSetOpts = false;
				this.ShowCmdSetOptionBtn = false;
			}
			else
			{
				this.ShowCmdSetOpts = false;
				this.ShowCmdSetOptionBtn = true;
			}
			this.ShowCopyCmdSuccessView = false;
			this.ShowSuccessMessage = false;
			this.ShowFilterButton = true;
			this.ShowCmdList = true;
			this.ShowPluginName = true;
			this.ShowSaveButton = true;
			this.IsSimCmdEditActive = false;
			this.UnLockAdjustArrows = true;
			this.SaveDuplicateXM = false;
			this.FirstLoadofPluginDesigner = true;
			this.ShowMouseRecBtn = true;
			this.ModeHasChanged = false;
			this.NotesEditMode = false;
			this.NotesSaveMode = true;
			this.ShowNotesView = true;
			this.ShowSimCmds = false;
			this.KeyLockStatus = false;
			// Formatting with no arguments only turns doubled braces into single ones; a numbered
			// placeholder in the resource would throw FormatException.
			if (Globals.Settings.ShowInstructions)
			{
				this.ShowHelp = true;
				this.HelpContent = string.Format(Resources.DesignerHelp, Array.Empty<object>());
			}
			else
			{
				this.ShowHelp = false;
			}
			this.ShowSimCmdStuff = false;
			this.ShowCmdStuff = true;
			this.IsUnlocked = true;
			this.EditModeActive = false;
			this.AddModeActive = true;
			// RelayCommand wraps synchronous handlers and AsyncCommand wraps handlers that return
			// a Task; the lambdas ignore the command parameter.
			this.SaveDupCmdCommand = new RelayCommand(new Action(this.PerformDuplicateValidations));
			this.StartRecordXboxCommand = new RelayCommand(new Action(this.StartListenForXBox));
			this.StopRecordXboxCommand = new RelayCommand(new Action(this.StopXboxListen));
			this.StartRecordJoystickCommand = new RelayCommand(new Action(this.StartCaptureJoystick));
			this.StopRecordJoystickCommand = new RelayCommand(new Action(this.StopJoystickListening));
			this.BrowseForImportCommand = new RelayCommand(new Action(this.AddModeCmdSetPerformImport));
			this.BrowseForExportCommand = new AsyncCommand(_ => this.ExportCommandSetAsync());
			this.CancelImportExportCommand = new RelayCommand(new Action(this.AddModeCmdSet));
			this.ImportCommandSetCommand = new RelayCommand(new Action(this.AddModeCmdSetOpenImport));
			this.ExportCommandSetCommand = new RelayCommand(new Action(this.AddModeCmdSetOpenExport));
			this.CancelDeleteModeCommand = new RelayCommand(new Action(this.OnCancelDeleteMode));
			this.ShowMouseTypeTogglesCommand = new RelayCommand(new Action(this.MouseSettings));
			this.EditKeyCommand = new RelayCommand(new Action(this.GoToEditKey));
			this.StopRecordKeyCommand = new RelayCommand(new Action(this.CancelEditKey));
			this.SearchFilterCommand = new RelayCommand(new Action(this.ApplySearchFilter));
			this.ResetSimCmdListCommand = new RelayCommand(new Action(this.ResetSimCmdList));
			this.RemoveCmdsFilterCommand = new AsyncCommand(_ => this.RemoveCmdsFilter());
			this.NewDuplicateCmdCommand = new AsyncCommand(_ => this.PutViewCmdInDuplicateMode());
			this.ShowCommandSetOptionsCommand = new AsyncCommand(_ => this.CopyGP());
			this.NewLoadAppCommand = new AsyncCommand(_ => this.LoadWebsite());
			this.NewLaunchWebsiteCommand = new AsyncCommand(_ => this.DuplicateWebsite());
			this.ShowCategoriesCommand = new RelayCommand(new Action(this.ReselectCmdFiltered));
			this.LaunchDocsCommand = new RelayCommand(new Action(this.OnLaunchDocs));
			this.NewAudioFileCommand = new RelayCommand(new Action(this.ButtonAddAction));
			this.AddLoadPluginCommand = new RelayCommand(new Action(this.AddLoadPluginAction));
			this.SaveDesignerProgressCommand = new AsyncCommand(_ => this.saveChanges());
			this.NewExcCmdCommand = new AsyncCommand(_ => this.ExecuteCommand());
			this.BrowseImageCommand = new RelayCommand(new Action(this.LoadPluginIcon));
			this.RecordMouseBtnCommand = new RelayCommand(new Action(this.StartMouseRecording));
			this.StopRecordMouseBtnCommand = new RelayCommand(new Action(this.StopMouseRecording));
			this.NavToDalteviaCommand = new AsyncCommand(new Func<object, Task>(this.OnNavToDalteviaAsync));
			this.OpenPluginManagerCommand = new AsyncCommand(new Func<object, Task>(this.OnOpenPluginManagerAsync));
			this.IncreaseXCommand = new RelayCommand(new Action(this.IncreaseMousePosX));
			this.IncreaseYCommand = new RelayCommand(new Action(this.IncreaseMousePosY));
			this.DecreaseXCommand = new RelayCommand(new Action(this.DecreaseMousePosX));
			this.DecreaseYCommand = new RelayCommand(new Action(this.DecreaseMousePosY));
			this.IncreaseXScaleCommand = new RelayCommand(new Action(this.IncreaseXScale));
			this.IncreaseYScaleCommand = new RelayCommand(new Action(this.IncreaseYScale));
			this.DecreaseXScaleCommand = new RelayCommand(new Action(this.DecreaseXScale));
			this.DecreaseYScaleCommand = new RelayCommand(new Action(this.DecreaseYScale));
			this.IncreaseXScaleEndCommand = new RelayCommand(new Action(this.IncreaseXScaleEnd));
			this.IncreaseYScaleEndCommand = new RelayCommand(new Action(this.IncreaseYScaleEnd));
			this.DecreaseXScaleEndCommand = new RelayCommand(new Action(this.DecreaseXScaleEnd));
			this.DecreaseYScaleEndCommand = new RelayCommand(new Action(this.DecreaseYScaleEnd));
			this.IncreaseHoldBetweenCommand = new RelayCommand(new Action(this.IncreaseHoldBetween));
			this.DecreaseHoldBetweenCommand = new RelayCommand(new Action(this.DecreaseHoldBetween));
			this.IncreaseMiniHoldBetweenCommand = new RelayCommand(new Action(this.IncreaseActionHold));
			this.DecreaseMiniHoldBetweenCommand = new RelayCommand(new Action(this.DecreaseActionHold));
			this.IncreaseMiniRepeatCommand = new RelayCommand(new Action(this.IncreaseActionRepeat));
			this.DecreaseMiniRepeatCommand = new RelayCommand(new Action(this.DecreaseActionRepeat));
			this.IncreaseHoldBeforeCommand = new RelayCommand(new Action(this.IncreaseHoldBefore));
			this.DecreaseHoldBeforeCommand = new RelayCommand(new Action(this.DecreaseHoldBefore));
			this.IncreaseHoldAfterCommand = new RelayCommand(new Action(this.IncreaseHoldAfter));
			this.DecreaseHoldAfterCommand = new RelayCommand(new Action(this.DecreaseHoldAfter));
			this.IncreaseRepeatCommand = new RelayCommand(new Action(this.IncreaseRepeat));
			this.DecreaseRepeatCommand = new RelayCommand(new Action(this.DecreaseRepeat));
			this.IncreaseScrollCommand = new RelayCommand(new Action(this.IncreaseScrollAmount));
			this.DecreaseScrollCommand = new RelayCommand(new Action(this.DecreaseScrollAmount));
			this.ResetCmdListCommand = new RelayCommand(new Action(this.ResetCmdList));
			// The string command parameter from the view is passed to the handler, here the
			// category to filter by.
			this.FilterCmdListByCatCommand = new RelayCommand<string>(new Action<string>(this.FilterCmdListByCat), null);
			this.FilterbySimCommand = new RelayCommand<string>(this.GoToAddSimCmd);
			this.DuplicateActionCommand = new RelayCommand(new Action(this.AdvancedOptions));
			this.DeleteActionCommand = new RelayCommand(new Action(this.ButtonRemove));
			this.EditActionCommand = new RelayCommand(new Action(this.OnEditAction));
			this.NewActionCommand = new RelayCommand<string>(new Action<string>(this.OnNewAction), null);
			this.CancelActionCommand = new RelayCommand(new Action(this.CancelActionEdit));
			this.SaveActionEditCommand = new RelayCommand(new Action(this.ApplyActionEdit));
			this.MoveActionDownCommand = new RelayCommand(new Action(this.MoveActionDown));
			this.MoveActionUpCommand = new RelayCommand(new Action(this.MoveActionUp));
			this.DeleteCmdCommand = new RelayCommand(new Action(this.RemoveCommandKeepSpeech));
			this.EditCmdCommand = new RelayCommand(new Action(this.EditCmd));
			this.AddCmdCommand = new RelayCommand(new Action(this.PerformAddValidations));
			this.SaveCmdCommand = new RelayCommand(new Action(this.PerformEditValidations));
			this.CancelCmdCommand = new RelayCommand(new Action(this.CancelCmdViews));
			this.NewCmdCommand = new RelayCommand(new Action(this.AddCategory));
			this.DeleteSimCmdCommand = new RelayCommand(new Action(this.RemoveSimCommand));
			this.EditSimCmdCommand = new RelayCommand(new Action(this.AddSimCmd));
			this.AddSimCmdCommand = new RelayCommand(new Action(this.SaveNewSimCmd));
			this.SaveSimCmdCommand = new RelayCommand(new Action(this.SaveEditedSimCmd));
			this.CancelSimCmdCommand = new RelayCommand(new Action(this.CanceltheSimCmd));
			this.NewSimCmdCommand = new RelayCommand(new Action(this.StartNewSimCmd));
			// The lambda reads ESelectedCmd and ESelectedAction when the command runs, not when it
			// is built, so it copies the current selection.
			this.NewCopyCmdToModeCommand = new AsyncCommand(_ => this.CopyCmdToModeAsync(this.ESelectedCmd, this.ESelectedAction));
			this.CopyCmdtoModeCommand = new AsyncCommand(new Func<object, Task>(this.OnCopyCmdToModeAsync));
			this.NewDeleteModeCommand = new AsyncCommand(_ => this.PutModeInDuplicateMode());
			this.DeleteModeCommand = new RelayCommand(() => this.DeleteModeTask());
			// ChangeMode runs synchronously, and the lambda returns a completed task to fit
			// AsyncCommand.
			this.NewLoadModeCommand = new AsyncCommand(_ => { this.ChangeMode(); return Task.CompletedTask; });
			this.NewEditModeNameCommand = new AsyncCommand(_ => this.PutModeNameInEditMode());
			this.SaveEditModeNameCommand = new AsyncCommand(_ => this.EditModeName());
			this.NewLoadPluginCommand = new AsyncCommand(new Func<object, Task>(this.OnNewLoadPluginAsync));
			this.CancelNewModeCommand = new RelayCommand(new Action(this.CancelNewMode));
			this.NewModeCommand = new AsyncCommand(_ => { this.UpdateMode(); return Task.CompletedTask; });
			this.SaveNewModeCommand = new AsyncCommand(_ => this.MakeSimCmdBinding_Async());
			this.LoadModeCommand = new RelayCommand(new Action(this.LoadChangeMode));
			this.CancelEditModeNameCommand = new RelayCommand(new Action(this.OnCancelEditModeName));
			this.CancelLoadModeCommand = new RelayCommand(new Action(this.CancelChangeMode));
			// The mode type to show arrives as the string command parameter.
			this.FilterbyModeTypeToLoadCommand = new RelayCommand<string>(this.ShowModeType);
			this.DuplicateModeCommand = new AsyncCommand(_ => this.UpdateCmdAsync());
			this.NewDuplicateModeCommand = new AsyncCommand(_ => this.SaveModeChange());
			this.CancelDuplicateModeCommand = new RelayCommand(new Action(this.OnCancelDuplicateMode));
			this.EditReverseCmdCommand = new RelayCommand<string>(new Action<string>(this.AddRevCmd), null);
			// The new and add reverse commands both call LoadSimpleCmd.
			this.NewReverseCmdCommand = new AsyncCommand(_ => { this.LoadSimpleCmd(); return Task.CompletedTask; });
			this.AddReverseCmdCommand = new AsyncCommand(_ => { this.LoadSimpleCmd(); return Task.CompletedTask; });
			this.DeleteReverseCmdCommand = new AsyncCommand(_ => { this.RemovePrimaryCmdRevActions(); return Task.CompletedTask; });
			this.SaveReverseCmdCommand = new RelayCommand(new Action(this.SaveRevCmdChoice));
			this.CancelReverseCmdCommand = new RelayCommand(new Action(this.CanceltheRevCmd));
			this.NewChangeToCommand = new AsyncCommand(_ => this.ShowChangeModeAsync(this.ESelectedCmd, this.ESelectedAction));
			this.BrowseForRevMp3Command = new RelayCommand(new Action(this.LoadPrimaryMp3));
			this.BrowseForOppRevMp3Command = new RelayCommand(new Action(this.LoadOppositeMp3));
			this.AddChangeModeCommand = new RelayCommand(new Action(this.AddModeChangeAction));
			this.AddSendTextCommand = new RelayCommand(new Action(this.AddSendTextAction));
			this.AddExecuteCmdCommand = new RelayCommand(new Action(this.InsertCMD));
			this.AddHoldCommand = new RelayCommand(new Action(this.AddHoldAction));
			this.AddLoadAppCommand = new RelayCommand(new Action(this.AddAppAction));
			this.BrowseForAppCommand = new RelayCommand(new Action(this.LoadApp));
			this.BrowseForMp3Command = new RelayCommand(new Action(this.LoadSoundFile));
			this.AddMp3Command = new RelayCommand(new Action(this.AddMp3Action));
			this.AddLoadWebsiteCommand = new RelayCommand(new Action(this.AddWebsiteAction));
			this.AddKeyCommand = new RelayCommand(new Action(this.AddAction));
			this.AddMouseCommand = new RelayCommand(new Action(this.AddMouseButtonAction));
			this.EditNotesCommand = new RelayCommand(new Action(this.EnableNotesEdit));
			this.SaveNotesCommand = new RelayCommand(new Action(this.SaveNotes));
			// Restores the selection from the E3 setting, which holds spoken command text;
			// NoLastCommand means nothing to restore.
			if (this.ECommands.Count != 0)
			{
				if (Globals.Settings.E3 != Resources.NoLastCommand)
				{
					bool found = false;
					// The loop does not stop at a match, so if several commands share the spoken
					// text the last one in the list ends up selected.
					foreach (ECommand command in this.ECommands)
					{
						if (command.SpknCmd == Globals.Settings.E3)
						{
							found = true;
							// Moving the view first and reading CurrentItem back keeps the view's
							// current item and ESelectedCmd the same.
							this.CmdView.MoveCurrentTo(command);
							this.ESelectedCmd = (ECommand)this.CmdView.CurrentItem;
							// A command with no actions leaves ESelectedAction unchanged.
							if (this.ESelectedCmd.ActionList.Count != 0)
							{
								this.ESelectedAction = this.ESelectedCmd.ActionList[0];
							}
						}
					}
					if (!found)
					{
						// The sort on CmdSortProperty is already in place, so "first" is the
						// lowest command in sort order, not the first one loaded.
						this.CmdView.MoveCurrentToFirst();
						this.ESelectedCmd = (ECommand)this.CmdView.CurrentItem;
						if (this.ESelectedCmd.ActionList.Count != 0)
						{
							this.ESelectedAction = this.ESelectedCmd.ActionList[0];
						}
					}
				}
				else
				{
					this.CmdView.MoveCurrentToFirst();
					this.ESelectedCmd = (ECommand)this.CmdView.CurrentItem;
					if (this.ESelectedCmd.ActionList.Count != 0)
					{
						this.ESelectedAction = this.ESelectedCmd.ActionList[0];
					}
				}
			}
			else
			{
				// With no commands nothing is selected, and a tip is shown instead.
				this.TipMessage = string.Format(Resources.NoCommandsTip, Array.Empty<object>());
				this.ShowTipMessage = true;
			}
			// Listening starts half a second later through the timer, not during construction.
			if (Globals.Settings.ODDActive)
			{
				this.ODDIsActive = true;
				this.oddStartTimer.Start();
			}
			else
			{
				this.ODDIsActive = false;
			}
			// Selects the mode type button that matches the edited mode; with no match it stays
			// unset, and with several matches the last one wins.
			foreach (ModeModel modeType in this.ModeTypes)
			{
				if (modeType.ModeType == this.ModeBeingEdited.ModeType)
				{
					this.ESelectedModeTypeBtn = modeType;
				}
			}
		}

		/// <summary>
		/// Starts listening and then stops the timer, so this runs once per Start.
		/// </summary>
		private void OnOddStartTimerTick(object e, EventArgs @as)
		{
			this.StartTasksListening();
			this.oddStartTimer.Stop();
		}

		/// <summary>
		/// Plays KeyPressError.mp3 from the sounds folder. A missing file and a playback exception
		/// are each reported through Globals.Errors, not thrown.
		/// </summary>
		private void OnKeyErrorTimerTick(object e, EventArgs @as)
		{
			string path = Path.Combine(Globals.SoundsFolder, "KeyPressError.mp3");
			if (File.Exists(path))
			{
				try
				{
					AudioPlaybackEngine.Instance.PlaySound(path);
				}
				catch (Exception)
				{
					Globals.Errors.Mp3PlaybackError();
				}
			}
			else
			{
				Globals.Errors.CantFindMp3Error(path);
			}
			// Stopped after either branch, so a failed or missing sound still gives one tick per
			// Start.
			this.keyErrorTimer.Stop();
		}
		/// <summary>
		/// The string names the action type to add: KeyPress, MouseAction, Hold, ExecuteCommand,
		/// LoadApplication or SendText. Any other value gets only the shared resets at the top.
		/// Nothing happens to the editor unless a command is selected.
		/// </summary>
		private void OnNewAction(string e)
		{
			if (this.ESelectedCmd != null)
			{
				this.ShowNotesView = false;
				this.EditModeActive = false;
				this.AddModeActive = true;
				this.IsUnlocked = false;
				// A new empty action becomes the selection, so the editor fields below no longer
				// point at one of the command's existing actions.
				this.ESelectedAction = new ECommand.EAction();
				string text;
				string text2 = e;
				if (text2 == "KeyPress")
				{
					this.HelpContent = string.Format(Resources.KeyAddHelp, Array.Empty<object>());
					this.ShowKeyView = true;
					this.PrepareKeyView();
					this.PressAndReleaseToggle = true;
					this.ESelectedKey = string.Empty;
					this.KeyLockStatus = false;
					this.ResetAllKeyMonitors = false;
					this.ResetAllCmdLocks = false;
					this.ShowKCEdit = true;
					// A new key action starts with holds of 5 and no repeats.
					this.HoldBetween = 5;
					this.Repeat = 0;
					this.HoldBefore = 5;
					this.HoldAfter = 5;
				}
				else if (text2 == "MouseAction")
				{
					this.MouseSettings();
					this.MouseLabel = Resources.MouseDefaultLabel;
					this.HelpContent = string.Format(Resources.MouseAddHelp, Array.Empty<object>());
					this.ShowMouseView = true;
					this.ShowMouseTypes = true;
					this.ShowMouseBackBtn = false;
					this.ShowMouseRecBox = false;
					this.ShowMouseAddBtn = false;
					this.ShowAbsMouseRecBtn = false;
					this.ShowMouseInstructions = false;
					this.ShowScaleAdjust = false;
					this.ShowScaleAdjustEnd = false;
					this.MPressAndReleaseToggle = false;
					this.KeyLockStatus = false;
					this.ESelectedKey = string.Empty;
					this.MouseButtonsEnabled = true;
					this.EMousePosX = 0;
					this.EMousePosY = 0;
					this.EStartPosX = 0;
					this.EStartPosY = 0;
					this.EEndPosX = 0;
					this.EEndPosY = 0;
					// The command's ModeToChangeTo field holds the mouse scale as comma-separated
					// text.
					text = this.ESelectedCmd.ModeToChangeTo;
					// Empty or blank text gives scales of 0 and 0.
					if (string.IsNullOrWhiteSpace(text))
					{
						this.XScale = 0.0;
						this.YScale = 0.0;
					}
					else if (!text.Contains(Resources.ScaleSeparator))
					{
						this.ESelectedCmd.ModeToChangeTo = Resources.DefaultScale;
						this.XScale = 0.0;
						this.YScale = 0.0;
					}
					else
					{
						char separator = ',';
						// One entry is added per comma, so Count is the number of commas.
						List<int> commas = new List<int>();
						foreach (char c in text)
						{
							if (c.Equals(separator))
							{
								commas.Add(1);
							}
						}
						// One comma means a start scale only, as "1.5,2" gives XScale 1.5 and
						// YScale 2. Any other count takes the four-value path, as "1,2,3,4", which
						// needs at least four fields.
						if (commas.Count == 1)
						{
							// InvariantCulture makes "." the decimal point whatever the user's
							// locale; a comma cannot be a decimal mark here because it splits the
							// fields.
							double xScale = Convert.ToDouble(text.Split(new char[] { ',' })[0], CultureInfo.InvariantCulture);
							double yScale = Convert.ToDouble(text.Split(new char[] { ',' })[1], CultureInfo.InvariantCulture);
							this.XScale = xScale;
							this.YScale = yScale;
						}
						else
						{
							double xScale = Convert.ToDouble(text.Split(new char[] { ',' })[0], CultureInfo.InvariantCulture);
							double yScale = Convert.ToDouble(text.Split(new char[] { ',' })[1], CultureInfo.InvariantCulture);
							double xScaleEnd = Convert.ToDouble(text.Split(new char[] { ',' })[2], CultureInfo.InvariantCulture);
							double yScaleEnd = Convert.ToDouble(text.Split(new char[] { ',' })[3], CultureInfo.InvariantCulture);
							this.XScale = xScale;
							this.YScale = yScale;
							this.XScaleEnd = xScaleEnd;
							this.YScaleEnd = yScaleEnd;
						}
					}
					// Mouse actions start with a hold of 5 and no repeats, with every sub-panel
					// hidden until a mouse type is picked.
					this.HoldBetween = 5;
					this.Repeat = 0;
					this.ScrollUpToggle = false;
					this.ScrollDownToggle = false;
					this.ShowMouseBtns = false;
					this.ShowDelayBox = false;
					this.ShowScrollBox = false;
					this.ShowMouseMoveBox = false;
					this.MoveFromMousePointToggle = false;
				}
				else if (text2 == "Hold")
				{
					this.HelpContent = string.Format(Resources.HoldAddHelp, Array.Empty<object>());
					this.ESelectedKey = string.Empty;
					this.ShowHoldView = true;
				}
				else if (text2 == "ExecuteCommand")
				{
					// The returned task is discarded, so OnNewAction returns without waiting for
					// ExecuteCommand to finish.
					_ = this.ExecuteCommand();
				}
				else if (text2 == "LoadApplication")
				{
					// The LoadApplication type opens its editor through LoadWebsite, which is also
					// not awaited.
					_ = this.LoadWebsite();
				}
				else if (text2 == "SendText")
				{
					this.HelpContent = string.Format(Resources.SendTextAddHelp, Array.Empty<object>());
					this.ESelectedKey = string.Empty;
					this.ShowSendTextView = true;
				}
			}
			else
			{
				// Without a selected command only the help text changes; no editor opens.
				this.HelpContent = Resources.NoCommands;
			}
		}
	}
}
