using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Threading;
using NAudio.Dmo;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using System.IO;
using System.Windows;
using PluginDesigner.ECORE;
using PluginDesigner.Helpers;
using PluginDesigner.Models;
using PluginDesigner.Services;
using SharpDX.DirectInput;
using SharpDX.Multimedia;
using SharpDX.XInput;
using InputManager;

namespace PluginDesigner.ViewModels
{
	public partial class PluginDesignerViewModel : NavigationViewModelBase
	{
		public DataService data = new DataService();

		private DirectInput directInput = new DirectInput();

		public bool IsListening = false;

		public PluginDesignerViewModel()
		{
			this.TogglesEnabled = true;
			this.Joy1Connected = false;
			this.Joy2Connected = false;
			this.XBoxConnected = false;
			this.joystickHelper = new JoystickHelper();
			this.GUIDList = new List<Guid>();
			this.LastCords = new List<string>();
			this.oddStartTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500.0) };
			this.oddStartTimer.Tick += new EventHandler(this.OnOddStartTimerTick);
			this.keyErrorTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(2000.0) };
			this.keyErrorTimer.Tick += new EventHandler(this.OnKeyErrorTimerTick);
			this.keyDownHandler = new KeyboardHook.KeyDownEventHandler(this.OnHookKeyDown);
			this.keyUpHandler = new KeyboardHook.KeyUpEventHandler(this.OnHookKeyUp);
			this.dialogService = new WindowDialogService();
			this.ECommands = new ObservableCollection<ECommand>();
			this.GPDetails = new ObservableCollection<GPDetail>();
			this.InstalledPlugins = new ObservableCollection<GPDetail>();
			this.Modes = new ObservableCollection<GPDetail>();
			this.ModeTypes = new ObservableCollection<ModeModel>();
			this.ECategories = new ObservableCollection<Category>();
			this.SelectedModeECategories = new ObservableCollection<Category>();
			this.TempECommands = new ObservableCollection<ECommand>();
			this.CmdSets = new ObservableCollection<GPDetail>();
			this.data.LoadDaXML(Constants.GetDefaultPluginFile());
			this.LoadGPDetails(this.data.GetGPDetails());
			this.ModeBeingEdited = this.GPDetails.ElementAt(0);
			// The first detail is the default plugin's entry; its plugin, mode type and mode name
			// pick the mode file that is loaded next. ElementAt(0) throws if that file yields no
			// details.
			string modeFile = Path.Combine(Globals.PluginsDirectory, this.ModeBeingEdited.GPName, this.ModeBeingEdited.ModeType, this.ModeBeingEdited.ModeName);
			modeFile += Resources.ModeFileExtension;
			this.data.LoadDaXML(modeFile);
			// Cleared so the details of the default plugin file are not kept alongside those of
			// the mode file just loaded.
			this.GPDetails.Clear();
			this.LoadGPDetails(this.data.GetGPDetails());
			this.LoadCmds(this.data.GetECommands());
			// Reassigned after the reload so the edited mode is the mode file's first detail, not
			// the default plugin's.
			this.ModeBeingEdited = this.GPDetails.ElementAt(0);
			this.LoadCats(this.GetCategoryList());
			this.LoadModeTypes(this.GetModeTypesList());
			// Each view wraps its own CollectionViewSource, so the command, reverse-command and
			// execute-command views over ECommands keep separate filters, sorting and current
			// items.
			this.CmdView = (CollectionView)new CollectionViewSource { Source = this.ECommands }.View;
			this.OnPropertyChanged(Resources.CmdViewProperty);
			// The filter and sort are set after the property change is raised; the bound list
			// refreshes when they are applied.
			this.CmdView.Filter = new Predicate<object>(this.CmdFilter);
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
			this.CmdSetView = (CollectionView)new CollectionViewSource { Source = this.InstalledPlugins }.View;
			this.OnPropertyChanged(Resources.CmdSetViewProperty);
			this.GPView = (CollectionView)new CollectionViewSource { Source = this.InstalledPlugins }.View;
			this.OnPropertyChanged(Resources.GPViewProperty);
			// The command-set options button stays hidden only while the default plugin is edited;
			// both branches start with the options panel closed.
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
			this.SaveDupCmdCommand = new RelayCommand(new Action(this.OnSaveDupCmd));
			this.StartRecordXboxCommand = new RelayCommand(new Action(this.OnStartRecordXbox));
			this.StopRecordXboxCommand = new RelayCommand(new Action(this.OnStopRecordXbox));
			this.StartRecordJoystickCommand = new RelayCommand(new Action(this.OnStartRecordJoystick));
			this.StopRecordJoystickCommand = new RelayCommand(new Action(this.OnStopRecordJoystick));
			this.BrowseForImportCommand = new RelayCommand(new Action(this.OnBrowseForImport));
			this.BrowseForExportCommand = new AsyncCommand(new Func<object, Task>(this.OnBrowseForExportAsync));
			this.CancelImportExportCommand = new RelayCommand(new Action(this.OnCancelImportExport));
			this.ImportCommandSetCommand = new RelayCommand(new Action(this.OnImportCommandSet));
			this.ExportCommandSetCommand = new RelayCommand(new Action(this.OnExportCommandSet));
			this.CancelDeleteModeCommand = new RelayCommand(new Action(this.OnCancelDeleteMode));
			this.ShowMouseTypeTogglesCommand = new RelayCommand(new Action(this.OnShowMouseTypeToggles));
			this.EditKeyCommand = new RelayCommand(new Action(this.OnEditKey));
			this.StopRecordKeyCommand = new RelayCommand(new Action(this.OnStopRecordKey));
			this.SearchFilterCommand = new RelayCommand(new Action(this.OnSearchFilter));
			this.ResetSimCmdListCommand = new RelayCommand(new Action(this.ResetSimCmdList));
			this.RemoveCmdsFilterCommand = new AsyncCommand(new Func<object, Task>(this.OnRemoveCmdsFilterAsync));
			this.NewDuplicateCmdCommand = new AsyncCommand(new Func<object, Task>(this.OnNewDuplicateCmdAsync));
			this.ShowCommandSetOptionsCommand = new AsyncCommand(new Func<object, Task>(this.OnShowCommandSetOptionsAsync));
			this.NewLoadAppCommand = new AsyncCommand(new Func<object, Task>(this.OnNewLoadAppAsync));
			this.NewLaunchWebsiteCommand = new AsyncCommand(new Func<object, Task>(this.OnNewLaunchWebsiteAsync));
			this.ShowCategoriesCommand = new RelayCommand(new Action(this.OnShowCategories));
			this.LaunchDocsCommand = new RelayCommand(new Action(this.OnLaunchDocs));
			this.NewAudioFileCommand = new RelayCommand(new Action(this.OnNewAudioFile));
			this.AddLoadPluginCommand = new RelayCommand(new Action(this.OnAddLoadPlugin));
			this.SaveDesignerProgressCommand = new AsyncCommand(new Func<object, Task>(this.OnSaveDesignerProgressAsync));
			this.NewExcCmdCommand = new AsyncCommand(new Func<object, Task>(this.OnNewExcCmdAsync));
			this.BrowseImageCommand = new RelayCommand(new Action(this.OnBrowseImage));
			this.RecordMouseBtnCommand = new RelayCommand(new Action(this.OnRecordMouseBtn));
			this.StopRecordMouseBtnCommand = new RelayCommand(new Action(this.OnStopRecordMouseBtn));
			this.NavToDalteviaCommand = new AsyncCommand(new Func<object, Task>(this.OnNavToDalteviaAsync));
			this.OpenPluginManagerCommand = new AsyncCommand(new Func<object, Task>(this.OnOpenPluginManagerAsync));
			this.IncreaseXCommand = new RelayCommand(new Action(this.OnIncreaseX));
			this.IncreaseYCommand = new RelayCommand(new Action(this.OnIncreaseY));
			this.DecreaseXCommand = new RelayCommand(new Action(this.OnDecreaseX));
			this.DecreaseYCommand = new RelayCommand(new Action(this.OnDecreaseY));
			this.IncreaseXScaleCommand = new RelayCommand(new Action(this.OnIncreaseXScale));
			this.IncreaseYScaleCommand = new RelayCommand(new Action(this.OnIncreaseYScale));
			this.DecreaseXScaleCommand = new RelayCommand(new Action(this.OnDecreaseXScale));
			this.DecreaseYScaleCommand = new RelayCommand(new Action(this.OnDecreaseYScale));
			this.IncreaseXScaleEndCommand = new RelayCommand(new Action(this.OnIncreaseXScaleEnd));
			this.IncreaseYScaleEndCommand = new RelayCommand(new Action(this.OnIncreaseYScaleEnd));
			this.DecreaseXScaleEndCommand = new RelayCommand(new Action(this.OnDecreaseXScaleEnd));
			this.DecreaseYScaleEndCommand = new RelayCommand(new Action(this.OnDecreaseYScaleEnd));
			this.IncreaseHoldBetweenCommand = new RelayCommand(new Action(this.OnIncreaseHoldBetween));
			this.DecreaseHoldBetweenCommand = new RelayCommand(new Action(this.OnDecreaseHoldBetween));
			this.IncreaseMiniHoldBetweenCommand = new RelayCommand(new Action(this.OnIncreaseMiniHoldBetween));
			this.DecreaseMiniHoldBetweenCommand = new RelayCommand(new Action(this.OnDecreaseMiniHoldBetween));
			this.IncreaseMiniRepeatCommand = new RelayCommand(new Action(this.OnIncreaseMiniRepeat));
			this.DecreaseMiniRepeatCommand = new RelayCommand(new Action(this.OnDecreaseMiniRepeat));
			this.IncreaseHoldBeforeCommand = new RelayCommand(new Action(this.OnIncreaseHoldBefore));
			this.DecreaseHoldBeforeCommand = new RelayCommand(new Action(this.OnDecreaseHoldBefore));
			this.IncreaseHoldAfterCommand = new RelayCommand(new Action(this.OnIncreaseHoldAfter));
			this.DecreaseHoldAfterCommand = new RelayCommand(new Action(this.OnDecreaseHoldAfter));
			this.IncreaseRepeatCommand = new RelayCommand(new Action(this.OnIncreaseRepeat));
			this.DecreaseRepeatCommand = new RelayCommand(new Action(this.OnDecreaseRepeat));
			this.IncreaseScrollCommand = new RelayCommand(new Action(this.OnIncreaseScroll));
			this.DecreaseScrollCommand = new RelayCommand(new Action(this.OnDecreaseScroll));
			this.ResetCmdListCommand = new RelayCommand(new Action(this.ResetCmdList));
			this.FilterCmdListByCatCommand = new RelayCommand<string>(new Action<string>(this.FilterCmdListByCat), null);
			this.FilterbySimCommand = new RelayCommand<string>(new Action<string>(this.OnFilterbySim), null);
			this.DuplicateActionCommand = new RelayCommand(new Action(this.OnDuplicateAction));
			this.DeleteActionCommand = new RelayCommand(new Action(this.OnDeleteAction));
			this.EditActionCommand = new RelayCommand(new Action(this.OnEditAction));
			this.NewActionCommand = new RelayCommand<string>(new Action<string>(this.OnNewAction), null);
			this.CancelActionCommand = new RelayCommand(new Action(this.OnCancelAction));
			this.SaveActionEditCommand = new RelayCommand(new Action(this.OnSaveActionEdit));
			this.MoveActionDownCommand = new RelayCommand(new Action(this.OnMoveActionDown));
			this.MoveActionUpCommand = new RelayCommand(new Action(this.OnMoveActionUp));
			this.DeleteCmdCommand = new RelayCommand(new Action(this.OnDeleteCmd));
			this.EditCmdCommand = new RelayCommand(new Action(this.OnEditCmd));
			this.AddCmdCommand = new RelayCommand(new Action(this.OnAddCmd));
			this.SaveCmdCommand = new RelayCommand(new Action(this.OnSaveCmd));
			this.CancelCmdCommand = new RelayCommand(new Action(this.OnCancelCmd));
			this.NewCmdCommand = new RelayCommand(new Action(this.OnNewCmd));
			this.DeleteSimCmdCommand = new RelayCommand(new Action(this.OnDeleteSimCmd));
			this.EditSimCmdCommand = new RelayCommand(new Action(this.OnEditSimCmd));
			this.AddSimCmdCommand = new RelayCommand(new Action(this.OnAddSimCmd));
			this.SaveSimCmdCommand = new RelayCommand(new Action(this.OnSaveSimCmd));
			this.CancelSimCmdCommand = new RelayCommand(new Action(this.OnCancelSimCmd));
			this.NewSimCmdCommand = new RelayCommand(new Action(this.OnNewSimCmd));
			this.NewCopyCmdToModeCommand = new AsyncCommand(new Func<object, Task>(this.OnNewCopyCmdToModeAsync));
			this.CopyCmdtoModeCommand = new AsyncCommand(new Func<object, Task>(this.OnCopyCmdToModeAsync));
			this.NewDeleteModeCommand = new AsyncCommand(new Func<object, Task>(this.OnNewDeleteModeAsync));
			this.DeleteModeCommand = new RelayCommand(new Action(this.OnDeleteMode));
			this.NewLoadModeCommand = new AsyncCommand(new Func<object, Task>(this.OnNewLoadModeAsync));
			this.NewEditModeNameCommand = new AsyncCommand(new Func<object, Task>(this.OnNewEditModeNameAsync));
			this.SaveEditModeNameCommand = new AsyncCommand(new Func<object, Task>(this.OnSaveEditModeNameAsync));
			this.NewLoadPluginCommand = new AsyncCommand(new Func<object, Task>(this.OnNewLoadPluginAsync));
			this.CancelNewModeCommand = new RelayCommand(new Action(this.OnCancelNewMode));
			this.NewModeCommand = new AsyncCommand(new Func<object, Task>(this.OnNewModeAsync));
			this.SaveNewModeCommand = new AsyncCommand(new Func<object, Task>(this.OnSaveNewModeAsync));
			this.LoadModeCommand = new RelayCommand(new Action(this.OnLoadMode));
			this.CancelEditModeNameCommand = new RelayCommand(new Action(this.OnCancelEditModeName));
			this.CancelLoadModeCommand = new RelayCommand(new Action(this.OnCancelLoadMode));
			this.FilterbyModeTypeToLoadCommand = new RelayCommand<string>(new Action<string>(this.OnFilterbyModeTypeToLoad), null);
			this.DuplicateModeCommand = new AsyncCommand(new Func<object, Task>(this.OnDuplicateModeAsync));
			this.NewDuplicateModeCommand = new AsyncCommand(new Func<object, Task>(this.OnNewDuplicateModeAsync));
			this.CancelDuplicateModeCommand = new RelayCommand(new Action(this.OnCancelDuplicateMode));
			this.EditReverseCmdCommand = new RelayCommand<string>(new Action<string>(this.OnEditReverseCmd), null);
			this.NewReverseCmdCommand = new AsyncCommand(new Func<object, Task>(this.OnNewReverseCmdAsync));
			this.AddReverseCmdCommand = new AsyncCommand(new Func<object, Task>(this.OnAddReverseCmdAsync));
			this.DeleteReverseCmdCommand = new AsyncCommand(new Func<object, Task>(this.OnDeleteReverseCmdAsync));
			this.SaveReverseCmdCommand = new RelayCommand(new Action(this.OnSaveReverseCmd));
			this.CancelReverseCmdCommand = new RelayCommand(new Action(this.OnCancelReverseCmd));
			this.NewChangeToCommand = new AsyncCommand(new Func<object, Task>(this.OnNewChangeToAsync));
			this.BrowseForRevMp3Command = new RelayCommand(new Action(this.OnBrowseForRevMp3));
			this.BrowseForOppRevMp3Command = new RelayCommand(new Action(this.OnBrowseForOppRevMp3));
			this.AddChangeModeCommand = new RelayCommand(new Action(this.OnAddChangeMode));
			this.AddSendTextCommand = new RelayCommand(new Action(this.OnAddSendText));
			this.AddExecuteCmdCommand = new RelayCommand(new Action(this.OnAddExecuteCmd));
			this.AddHoldCommand = new RelayCommand(new Action(this.OnAddHold));
			this.AddLoadAppCommand = new RelayCommand(new Action(this.OnAddLoadApp));
			this.BrowseForAppCommand = new RelayCommand(new Action(this.OnBrowseForApp));
			this.BrowseForMp3Command = new RelayCommand(new Action(this.OnBrowseForMp3));
			this.AddMp3Command = new RelayCommand(new Action(this.OnAddMp3));
			this.AddLoadWebsiteCommand = new RelayCommand(new Action(this.OnAddLoadWebsite));
			this.AddKeyCommand = new RelayCommand(new Action(this.OnAddKey));
			this.AddMouseCommand = new RelayCommand(new Action(this.OnAddMouse));
			this.EditNotesCommand = new RelayCommand(new Action(this.OnEditNotes));
			this.SaveNotesCommand = new RelayCommand(new Action(this.OnSaveNotes));
			// With no commands nothing can be selected, so a tip is shown instead; every branch
			// below assumes CurrentItem is non-null.
			if (this.ECommands.Count != 0)
			{
				// Reselects the command last chosen, matched on its spoken text. The loop does not
				// stop on a match, so if several commands share that text the last one wins.
				if (Globals.Settings.E3 != Resources.NoLastCommand)
				{
					bool found = false;
					foreach (ECommand command in this.ECommands)
					{
						if (command.SpknCmd == Globals.Settings.E3)
						{
							found = true;
							this.CmdView.MoveCurrentTo(command);
							this.ESelectedCmd = (ECommand)this.CmdView.CurrentItem;
							// A command may have no actions; indexing ActionList[0] without this
							// check would throw.
							if (this.ESelectedCmd.ActionList.Count != 0)
							{
								this.ESelectedAction = this.ESelectedCmd.ActionList[0];
							}
						}
					}
					if (!found)
					{
						// The stored command is no longer in the list, so selection falls back to
						// the first item in sorted, filtered order.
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
				this.TipMessage = string.Format(Resources.NoCommandsTip, Array.Empty<object>());
				this.ShowTipMessage = true;
			}
			// Listening is started by the 500 ms timer rather than here, so the constructor
			// returns before the hooks start.
			if (Globals.Settings.ODDActive)
			{
				this.ODDIsActive = true;
				this.oddStartTimer.Start();
			}
			else
			{
				this.ODDIsActive = false;
			}
			// Selects the mode-type button matching the edited mode; if none matches,
			// ESelectedModeTypeBtn stays unset.
			foreach (ModeModel modeType in this.ModeTypes)
			{
				if (modeType.ModeType == this.ModeBeingEdited.ModeType)
				{
					this.ESelectedModeTypeBtn = modeType;
				}
			}
		}

		/// <summary>
		/// Runs once: the timer stops itself after starting the listeners.
		/// </summary>
		private void OnOddStartTimerTick(object e, EventArgs @as)
		{
			this.StartTasksListening();
			this.oddStartTimer.Stop();
		}

		/// <summary>
		/// Plays the key-press error cue after the 2 s timer delay, then stops, so each Start gives
		/// one cue. A missing file or a playback failure is reported through Globals.Errors instead
		/// of being thrown.
		/// </summary>
		private void OnKeyErrorTimerTick(object e, EventArgs @as)
		{
			string path = Path.Combine(Constants.GetSoundsFolder(), "KeyPressError.mp3");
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
			this.keyErrorTimer.Stop();
		}
		/// <summary>
		/// Opens the editor for a new action of the kind named by e and puts the view in add mode
		/// with editing locked. Without a selected command only a help message is set. A name that
		/// matches no branch leaves a blank action and no editor open.
		/// </summary>
		private void OnNewAction(string e)
		{
			if (this.ESelectedCmd != null)
			{
				this.ShowNotesView = false;
				this.EditModeActive = false;
				this.AddModeActive = true;
				this.IsUnlocked = false;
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
					// Defaults for a new key press: 5 for each hold value and no repeats.
					this.HoldBetween = 5;
					this.Repeat = 0;
					this.HoldBefore = 5;
					this.HoldAfter = 5;
				}
				else if (text2 == "MouseAction")
				{
					this.PrepareMouseView();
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
					// Mouse actions reuse the command's ModeToChangeTo text to hold scale values
					// as comma-separated numbers: two for a start scale, four for start and end.
					// For example "1.5,2" gives XScale 1.5 and YScale 2.
					text = this.ESelectedCmd.ModeToChangeTo;
					// Empty text means no scaling, so both scales start at zero.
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
						List<int> commas = new List<int>();
						// Counts commas only; any count other than one is read as the four-value
						// form, so fewer than four fields makes the index throw.
						foreach (char c in text)
						{
							if (c.Equals(separator))
							{
								commas.Add(1);
							}
						}
						if (commas.Count == 1)
						{
							double xScale = Convert.ToDouble(text.Split(new char[] { ',' })[0]);
							double yScale = Convert.ToDouble(text.Split(new char[] { ',' })[1]);
							this.XScale = xScale;
							this.YScale = yScale;
						}
						else
						{
							// The end scale is set only in the four-value form; with two values
							// XScaleEnd and YScaleEnd keep whatever they held before.
							double xScale = Convert.ToDouble(text.Split(new char[] { ',' })[0]);
							double yScale = Convert.ToDouble(text.Split(new char[] { ',' })[1]);
							double xScaleEnd = Convert.ToDouble(text.Split(new char[] { ',' })[2]);
							double yScaleEnd = Convert.ToDouble(text.Split(new char[] { ',' })[3]);
							this.XScale = xScale;
							this.YScale = yScale;
							this.XScaleEnd = xScaleEnd;
							this.YScaleEnd = yScaleEnd;
						}
					}
					// Mouse actions start with a hold of 5 and no repeats, and all mouse
					// sub-panels closed until a mouse type is chosen.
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
					this.OpenExecuteCmdView();
				}
				else if (text2 == "LoadApplication")
				{
					this.OpenLoadAppView();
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
				this.HelpContent = Resources.NoCommands;
			}
		}
	}
}
