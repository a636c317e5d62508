/*
 * Keeps the plugin designer's command, mode and plugin lists in filtered, sorted CollectionView
 * objects, and captures keyboard keys, mouse positions and controller buttons for actions. Most
 * list methods either build a new view over the shared ECommands, Modes or InstalledPlugins
 * collections or refilter the current one, then put the edited command back as current item and
 * flip the ShowCmdStuff and ShowSimCmdStuff flags to switch between the main list and a sim
 * command group. RemoveCmdsFilter runs on a worker task: after a signature check it restores
 * commands and modes from the copies kept at load, sending view and window calls through the
 * dispatcher. ListenFor polls the joystick and Xbox controller every 15 ms while
 * ListeningForButtonPress is set.
 */
using AudioPlaybackEngine = PluginManager.ECORE.AudioPlaybackEngine;
using SimpleWPF.ViewModels;
using PluginDesigner.Helpers;
using PluginDesigner.Models;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Data;
using Microsoft.Win32;
using PluginDesigner.Views;
using System.Speech.Synthesis;
using System.ComponentModel;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using InputManager;
using SharpDX.XInput;
using SharpDX.DirectInput;
using System.Windows;
using system = System.Windows;
using SharpDX;
using DirectInputDevice = SharpDX.DirectInput.Joystick;
using System.IO;
using System.Management;
using System.Threading.Tasks;
using System.Threading;
using PluginDesigner.ECORE;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Leaves sim command editing. It shows the main command area again and builds a new
        /// CmdView over ECommands that holds only commands whose Cat is the text "SimCmd", sorted
        /// by SpknCmd. Each command whose spoken text equals ESelectedMainCmd's then becomes
        /// current in turn, so with duplicate texts the last one in ECommands wins.
        /// ESelectedMainCmd must be non-null whenever ECommands has items.
        /// </summary>
        public void ResetSimCmdList()
        {
            ShowSaveButton = true;
            ShowErrorMessage = false;
            ShowSimCmdStuff = false;
            ShowCmdStuff = true;
            IsSimCmdEditActive = false;

            // The property change is raised once for the new view object and again after its
            // filter and sort are set, so bindings see both.
            CmdView = (CollectionView)new CollectionViewSource { Source = ECommands }.View;
            OnPropertyChanged(nameof(CmdView));
            // nameof yields the literal "SimCmd", so a command with Cat "SimCmd" is shown and one
            // with any other category is hidden.
            CmdView.Filter = cmds => ((ECommand)cmds).Cat == nameof(ECommand.SimCmd);
            CmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
            OnPropertyChanged(nameof(CmdView));
            if (ECommands.Count != 0)
            {
                foreach (var spkcmd in ECommands)
                {
                    if (spkcmd.SpknCmd == ESelectedMainCmd.SpknCmd)
                    {
                        // ListCollectionView.MoveCurrentTo looks the item up by index. A match
                        // that the filter hides gives index -1, which leaves nothing current.
                        CmdView.MoveCurrentToFirst();
                        CmdView.MoveCurrentTo(spkcmd);
                    }
                }

            }
            // The action is reset only when one is already selected, and then it becomes the first
            // action of ESelectedCmd. That action list must not be empty at this point.
            if (ESelectedAction != null)
            {
                ESelectedAction = ESelectedCmd.ActionList[0];
            }
        }

        /// <summary>
        /// Enters sim command editing for the group named by Partof. It hides the save button, puts
        /// a new placeholder ECommand for the selected category into ESelectedMainCmd, and builds a
        /// new CmdView that lists only commands whose Partof equals the argument. ESelectedCat and
        /// ESelectedCmd must both be non-null on entry.
        /// </summary>
        private void GoToAddSimCmd(string Partof)
        {
            ShowSaveButton = false;
            IsSimCmdEditActive = true;
            ShowSimCmdStuff = true;

            ShowCmdStuff = false;
            ECommand command = new ECommand
            {
                SpknCmd = Partof,
                Cat = ESelectedCat.CatName.ToString(),
                SimCmd = false,
                Partof = ESelectedCat.CatName.ToString(),
                HasSimCmds = false
            };
            ESelectedMainCmd = command;
            // This overwrites the spoken text the placeholder got from Partof with the selected
            // command's text. ResetSimCmdList later uses it to find the command to reselect.
            ESelectedMainCmd.SpknCmd = ESelectedCmd.SpknCmd;

            CmdView = (CollectionView)new CollectionViewSource { Source = ECommands }.View;
            OnPropertyChanged(nameof(CmdView));
            // The lambda captures the parameter, so this view keeps filtering on that group name
            // until CmdView is replaced or refiltered.
            CmdView.Filter = cmds => ((ECommand)cmds).Partof == Partof;

            CmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
            OnPropertyChanged(nameof(CmdView));
        }



                /// <summary>
                /// Returns to the full, unfiltered main list. It clears the category filter state
                /// and shows the list instead of the category view, then builds a new CmdView over
                /// every command, sorted by SpknCmd. It clears ESelectedCat last. The previous
                /// selection is saved before the view is replaced so it can be made current again.
                /// </summary>
                public void ResetCmdList()
        {          
            ECommand selected = ESelectedCmd;
         IsCmdsFiltered = false;
           IsUnlocked = true;
            ShowSimCmdStuff = false;
            ShowCmdStuff = true;
            ShowFilterButton = true;
            ShowFilterReset = false;
            ShowCategoryView = false;
            ShowCmdList = true;

            CmdView = (CollectionView)new CollectionViewSource { Source = ECommands }.View;
            OnPropertyChanged(nameof(CmdView));
            // Every command of the mode; the command selected before stays selected while it is in
            // the mode.
            CmdView.Filter = null;
            CmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
            OnPropertyChanged(nameof(CmdView));
            // MoveCurrentTo returns false when the saved command is not found in the new view. The
            // first command then becomes current; with no commands at all nothing is current.
            if (!CmdView.MoveCurrentTo(selected))
            {
                CmdView.MoveCurrentToFirst();
            }
            if (ESelectedCmd != null)
            {
                //this if is mainly for when used clicks add sim commands without first selecting a commmand,
                //i wanted no commands to be selected
                if (ESelectedCmd.ActionList.Count > 0)
                {
                    // A command with no actions leaves ESelectedAction as it was, because indexing
                    // an empty ActionList would throw.
                    ESelectedAction = ESelectedCmd.ActionList[0];
                }                
            }
            ESelectedCat = null;
        }

      


        /// <summary>
        /// Brings the list back in line after a command's actions were edited. It does nothing
        /// while a category filter is on. During sim editing it hands over to GoToEditSimCmd.
        /// Otherwise it stores ESelectedCmd in CmdBeingEdited, clears the filter on the existing
        /// CmdView and finds the command again by its spoken text.
        /// </summary>
        public void RefreshAfterActionEdit()
        {
            if (!IsCmdsFiltered)
            {
                if(IsSimCmdEditActive)
                {
                    GoToEditSimCmd();
                }
                else
                {
                    CmdBeingEdited = ESelectedCmd;
                    ShowSimCmdStuff = false;
                    ShowCmdStuff = true;


                    // DeferRefresh holds back the refresh until the using block ends, so the
                    // filter and sort changes cause one refresh instead of one each.
                    using (CmdView.DeferRefresh())
                    {
                        CmdView.Filter = null;
                        CmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
                        OnPropertyChanged(nameof(CmdView));
                    }

                    if (ESelectedCmd != null)  //If there has no commands we dont want it blow up
                    {
                        foreach (var spkcmd in ECommands)
                        {
                            if (spkcmd.SpknCmd == CmdBeingEdited.SpknCmd)
                            {
                                CmdView.MoveCurrentToFirst();
                                CmdView.MoveCurrentTo(CmdBeingEdited);
                                // ESelectedCmd is reassigned only when the edited command ends up
                                // first in the sorted view. For example, with "alpha" and "beta"
                                // listed, editing "alpha" gives position 0, and ESelectedCmd is
                                // set to the matching entry.
                                if (CmdView.CurrentPosition == 0)
                                {
                                    ESelectedCmd = spkcmd;
                                }
                            }
                        }
                    }
                }
               
            }
            
        }


        /// <summary>
        /// Shows the sim group of the selected command. It filters the existing CmdView to commands
        /// that share ESelectedCmd's Partof, makes the edited command current again, and reads it
        /// back from CurrentItem. ESelectedCmd must be non-null on entry because its Partof is read
        /// before any check.
        /// </summary>
        private void GoToEditSimCmd()
        {
            SimCmdBeingEdited = ESelectedCmd;
            var SelectedSimPartOf = ESelectedCmd.Partof;

            ShowSimCmdStuff = true;
            ShowCmdStuff = false;

            using (CmdView.DeferRefresh())
            {
                // The group name is copied into a local first, so the filter keeps that group even
                // when ESelectedCmd changes later.
                CmdView.Filter = cmds => ((ECommand)cmds).Partof == SelectedSimPartOf;
                CmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
                OnPropertyChanged(nameof(CmdView));
            }         
            if (ESelectedCmd != null)  //If there has no commands we dont want it blow up
            {
                foreach (var spkcmd in ECommands)
                {
                    if (spkcmd.SpknCmd == SimCmdBeingEdited.SpknCmd)
                    {
                        CmdView.MoveCurrentTo(SimCmdBeingEdited);
                        // If the edited command is hidden by the filter, MoveCurrentTo leaves no
                        // current item, and ESelectedCmd becomes null.
                        ESelectedCmd = (ECommand)CmdView.CurrentItem;
                    }
                }
            }
          
        }




        /// <summary>
        /// Builds a new CmdView limited to the sim group of ESelectedCmd and keeps that command
        /// current, then shows the sim command area. GoToEditSimCmd refilters the existing view
        /// instead. ESelectedCmd must be non-null here.
        /// </summary>
        private void RefreshCmdsPartOfSimCmd()
        {

            var SelectedSimPartOf = ESelectedCmd.Partof;
            ECommand selected = ESelectedCmd;
            CmdView = (CollectionView)new CollectionViewSource { Source = ECommands }.View;
            OnPropertyChanged(nameof(CmdView));
            CmdView.Filter = cmds => ((ECommand)cmds).Partof == SelectedSimPartOf;
            CmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
            OnPropertyChanged(nameof(CmdView));
            CmdView.MoveCurrentTo(selected);

            ShowSimCmdStuff = true;
            ShowCmdStuff = false;
        }


         
      
        /// <summary>
        /// Asks for a signature and, when it equals the value from Secret.ResetSignature(),
        /// restores commands and modes from the copies kept at load. Everything runs inside
        /// Task.Run, including the property setters and the input dialog. Only the view and Error
        /// window calls are sent to the dispatcher. Every exception is caught and traced inside the
        /// task, so the awaiting caller never sees a failure.
        /// </summary>
        public async Task RemoveCmdsFilter()
        {
            await Task.Run(() =>
            {
                try
                {          
                    IsCmdsFiltered = false;
                    ShowResetMenu = false;
                    ShowFilterReset = false;
                    ShowFilterButton = true;
                    // The query holds the collection object that ECommands has at this point.
                    // After ECommands is replaced below, it still yields the old commands,
                    // enumerated again at each Count or FirstOrDefault call.
                    var CmdsCopy = ECommands.Select(x => x);
                    string catname;

                    ModeBeingEdited = new GPDetail();
                    CmdBeingEdited = new ECommand();

                    var result = InputBox.ShowDialog("You are about to reset all commands back to the way they were when the plugin is first loaded, if edited commands are resetted you will get a notifcation if you would like to save. Please enter signature to continue.");

                    // Empty or whitespace-only input goes to the "No signature was entered"
                    // branch; only other input is compared with the signature.
                    if (!string.IsNullOrWhiteSpace(result.Result) && !string.IsNullOrEmpty(result.Result))
                    {

                        if (result.Result == Secret.ResetSignature())
                        {
                            // Both lists are replaced from the starting copies, and then every
                            // mode's HasBeenEdited flag is cleared.
                            ECommands = DeepCopy(StartingCmds);
                            GPDetails = DeepCopy(StartingGPListReset);

                            foreach (var modeloop in GPDetails)
                            {
                                modeloop.HasBeenEdited = false;
                            }
                        
                            catname = "";
                            if (CmdsCopy.Count() != 0)
                            {
                                catname = CmdsCopy.FirstOrDefault().Cat;
                            }

                            // A CollectionView belongs to the UI thread that created it, so its
                            // filter is set through Dispatcher.Invoke from this worker task. The
                            // filter shows each command whose Cat is not the empty string.
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                CmdView.Filter = cmds => ((ECommand)cmds).Cat != "";
                            });

                            IsUnlocked = true;
                            ShowSimCmdStuff = false;
                            ShowCmdStuff = true;
                            ESelectedAction = null;

                            // The selection is restored only when the first of the old commands
                            // was a sim command. Any restored command whose SpknCmd equals that
                            // command's Partof becomes current and selected; with several matches,
                            // the last one wins.
                            if (CmdsCopy.Count() != 0)
                            {
                                if (ECommands.Count() != 0)
                                {
                                    if (CmdsCopy.FirstOrDefault().SimCmd)
                                    {
                                        foreach (var spkcmd in ECommands)
                                        {
                                            if (spkcmd.SpknCmd == CmdsCopy.FirstOrDefault().Partof)
                                            {
                                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                                {
                                                    CmdView.MoveCurrentTo(spkcmd);
                                                    ESelectedCmd = spkcmd;
                                                });
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            Error er;
                            // The error window is created on the worker task but shown through the
                            // dispatcher. The commands stay as they were.
                            er = new Error((Window)GetView())
                            {
                                Message = "The signature you entered is not correct.",
                                CloseButtonText = "Close",
                                Notification = "The commands were not reset.",
                            };

                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                er.Show();
                            });
                        }                      
                    }
                    else
                    {

                        Error er;
                        er = new Error((Window)GetView())
                        {
                            Message = "No signature was entered.",
                            CloseButtonText = "Close",
                            Notification = "You can find the signature in your main folder.",
                        };

                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            er.Show();
                        });


                    }

                }

                catch (Exception er)
                {
                    // A failure is only written to the trace, so the flags already set before the
                    // exception keep their new values.
                    System.Diagnostics.Trace.TraceError("Error in RemoveCmdsFilter: " + er.ToString());               
                }
            });
        }


    
        /// <summary>
        /// Narrows CmdView to the category daCat. While a sim command is being edited, it only
        /// shows an error message instead. The existing view is refiltered. The command with
        /// CmdBeingEdited's spoken text then becomes current if it is in ESelectedCat; otherwise
        /// the first command of the category does.
        /// </summary>
        public void FilterCmdListByCat(string daCat)
        {

            if (IsSimCmdEditActive == true)
            {
                ShowErrorMessage = true;
                ErrorMessage = "Can not filter by cat when editing a sim command";
            }
            else
            {
                //Reset all the controls to let userknow they can filter commands, and also close out any action fields open
                IsUnlocked = true;
                ShowSimCmdStuff = false;
                ShowCmdStuff = true;
                ShowCategoryView = false;
                ShowCmdList = true;          
                ShowFilterReset = true;

                using (CmdView.DeferRefresh())
                {
                    CmdView.Filter = cmds => ((ECommand)cmds).Cat == daCat;
                    CmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
                    OnPropertyChanged(nameof(CmdView));
                }

                if (ECommands.Count != 0) //If there has no commands we dont want it blow up
                {
                    if (CmdBeingEdited != null)
                    {
                        bool Found = false;
                        foreach (var spkcmd in ECommands)
                        {
                            if (spkcmd.SpknCmd == CmdBeingEdited.SpknCmd)
                            {
                                // The match is tested against ESelectedCat, not daCat, so
                                // ESelectedCat must be non-null whenever a command's spoken text
                                // matches CmdBeingEdited's.
                                if (spkcmd.Cat == ESelectedCat.CatName)
                                {
                                    Found = true;
                                    CmdView.MoveCurrentToFirst();
                                    CmdView.MoveCurrentTo(spkcmd);
                                }
                            }
                        }
                        if (!Found)
                        {
                            // When no match was found in the category, the first filtered command
                            // becomes current, or none if the category is empty.
                            CmdView.MoveCurrentToFirst();
                        }
                    }
                }

            }
        }







    
        /// <summary>
        /// Reports whether a command with the same SpknCmd appears before cmd in cmds, stopping
        /// when it reaches cmd itself by reference. For "a","b","a", the first "a" gives false and
        /// the second gives true. If cmd is not in the sequence, every element is compared.
        /// </summary>
        private static bool CheckForMoreThanOne(IEnumerable<ECommand> cmds, ECommand cmd)
        {
            foreach (ECommand c in cmds)
            {
                if (ReferenceEquals(c, cmd))
                {
                    break;
                }

                if (c.SpknCmd == cmd.SpknCmd) return true;
            }
            return false;
        }     

        /// <summary>
        /// Same early-duplicate test, keyed on ModeName. It stops at mode by reference, so only
        /// earlier modes with the same name return true.
        /// </summary>
        private static bool CheckForMoreThanOne(IEnumerable<GPDetail> cmds, GPDetail mode)
        {
            foreach (var c in cmds)
            {
                if (ReferenceEquals(c, mode))
                {
                    break;
                }

                if (c.ModeName == mode.ModeName) return true;
            }
            return false;
        }

        /// <summary>
        /// Same early-duplicate test, keyed on GPName. Used as a filter, it keeps only the second
        /// and later entries of each plugin name.
        /// </summary>
        private static bool CheckGPForMoreThanOne(IEnumerable<GPDetail> cmds, GPDetail mode)
        {
            foreach (var c in cmds)
            {
                if (ReferenceEquals(c, mode))
                {
                    break;
                }

                if (c.GPName == mode.GPName) return true;
            }
            return false;
        }

        /// <summary>
        /// Maps "mode0" to "mode3" to positions 0 to 3 of ModeTypesView and stores the item found
        /// there. For example, "mode2" selects the third mode type. Any other string leaves the
        /// current position unchanged, and that item is stored instead.
        /// </summary>
        private void ShowModeType(string RecieveModeType)
        {
            FirstLoadofPluginDesigner = true;

            if (RecieveModeType == "mode0")
            {
                ModeTypesView.MoveCurrentToPosition(0);
            }
            if (RecieveModeType == "mode1")
            {
                ModeTypesView.MoveCurrentToPosition(1);
            }
            if (RecieveModeType == "mode2")
            {
                ModeTypesView.MoveCurrentToPosition(2);
            }
            if (RecieveModeType == "mode3")
            {
                ModeTypesView.MoveCurrentToPosition(3);
            }
            ESelectedModeTypeBtn = (ModeModel)ModeTypesView.CurrentItem;
        }   


        /// <summary>
        /// Builds a new ModeView over Modes that lists every mode except those named like
        /// ModeBeingEdited, sorted by ModeName. The filter reads ModeBeingEdited each time it runs,
        /// so the field must be non-null while this view is in use.
        /// </summary>
        private  void RefreshDaModeView()
        {
            ModeView = (CollectionView)new CollectionViewSource { Source = Modes }.View;
            OnPropertyChanged(nameof(ModeView));

            ModeView.Refresh();
            ModeView.Filter = GPInfo => ((GPDetail)GPInfo).ModeName != ModeBeingEdited.ModeName;
            ModeView.SortDescriptions.Add(new SortDescription(nameof(GPDetail.ModeName), ListSortDirection.Ascending));
            OnPropertyChanged(nameof(ModeView));
        }

        /// <summary>
        /// Replaces CmdSetView with a view over InstalledPlugins that shows only entries whose
        /// GPName equals whichSetValue, sorted by ModeName. The captured parameter fixes the plugin
        /// name for this view.
        /// </summary>
        private void GPInfoView(string whichSetValue)
        {
            using (CmdSetView.DeferRefresh())
            {
                CmdSetView = (CollectionView)new CollectionViewSource { Source = InstalledPlugins }.View;
                OnPropertyChanged(nameof(CmdSetView));
                CmdSetView.Filter = gpDetail => ((GPDetail)gpDetail).GPName == whichSetValue;
                CmdSetView.SortDescriptions.Add(new SortDescription(nameof(GPDetail.ModeName), ListSortDirection.Ascending));
                OnPropertyChanged(nameof(CmdSetView));

            }
        }

        /// <summary>
        /// Fills GPView with only those InstalledPlugins entries whose GPName already appears
        /// earlier in the collection. For example, plugins named P, Q, P list just the second P.
        /// </summary>
        private void MultiLinkGPCheckBehind()
        {
           
            using (CmdView.DeferRefresh())
            {
                GPView = (CollectionView)new CollectionViewSource { Source = InstalledPlugins }.View;
                OnPropertyChanged(nameof(GPView));
                GPView.Filter = GPInfo => CheckGPForMoreThanOne(InstalledPlugins, ((GPDetail)GPInfo));
                GPView.SortDescriptions.Add(new SortDescription(nameof(GPDetail.GPName), ListSortDirection.Ascending));
                OnPropertyChanged(nameof(GPView));
            }
        }

        /// <summary>
        /// Fills GPView with every plugin except those sharing ModeBeingEdited's GPName. The name
        /// is copied to a local first, so this view keeps its filter even if ModeBeingEdited
        /// changes.
        /// </summary>
        private void MultiLinkGPCheckForward()
        {
            var daGPName = ModeBeingEdited.GPName;
            GPView = (CollectionView)new CollectionViewSource { Source = InstalledPlugins }.View;
            OnPropertyChanged(nameof(GPView));
            GPView.Refresh();

            GPView.Filter = GPInfo => ((GPDetail)GPInfo).GPName != daGPName;
            GPView.SortDescriptions.Add(new SortDescription(nameof(GPDetail.GPName), ListSortDirection.Ascending));
            OnPropertyChanged(nameof(GPView));
        }

    
        /// <summary>
        /// Builds ExcCmdView with commands outside the group being edited. During sim editing, that
        /// means commands whose Partof differs from SimCmdBeingEdited's. Otherwise, it means
        /// commands whose Cat differs from CmdBeingEdited's.
        /// </summary>
        private void FilterCmds()
        {
            if (IsSimCmdEditActive)
            {
                ExcCmdView = (CollectionView)new CollectionViewSource { Source = ECommands }.View;
                OnPropertyChanged(nameof(ExcCmdView));
                ExcCmdView.Refresh();

                // This filter reads SimCmdBeingEdited on every evaluation, so the field must stay
                // non-null while this view is shown.
                ExcCmdView.Filter = cmds => ((ECommand)cmds).Partof != SimCmdBeingEdited.Partof;
                ExcCmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
                OnPropertyChanged(nameof(ExcCmdView));
            }
            else
            {
                ExcCmdView = (CollectionView)new CollectionViewSource { Source = ECommands }.View;
                OnPropertyChanged(nameof(ExcCmdView));
                ExcCmdView.Refresh();

                // This filter reads CmdBeingEdited on every evaluation, so a later change of the
                // edited command changes what the next refresh shows.
                ExcCmdView.Filter = cmds => ((ECommand)cmds).Cat != CmdBeingEdited.Cat;
                ExcCmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
                OnPropertyChanged(nameof(ExcCmdView));
            }
        }

        /// <summary>
        /// Builds RevCmdView over every command whose Cat is not the empty string, sorted by
        /// SpknCmd. A null Cat also passes, because null != "" is true in C#.
        /// </summary>
        private void FilterRevCmds()
        {
            RevCmdView = (CollectionView)new CollectionViewSource { Source = ECommands }.View;
            OnPropertyChanged(nameof(RevCmdView));
            RevCmdView.Refresh();

            RevCmdView.Filter = cmds => ((ECommand)cmds).Cat != "";
            RevCmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
            OnPropertyChanged(nameof(RevCmdView));

        }

        /// <summary>
        /// Puts the main list back for the selected command when no category filter is on. It
        /// stores ESelectedCmd in CmdBeingEdited, clears the filter on the existing CmdView and
        /// makes that command current again. Unlike RefreshAfterActionEdit, it never reassigns
        /// ESelectedCmd.
        /// </summary>
        private void GoToEditCmd()
        {
            if (!IsCmdsFiltered)
            {
                CmdBeingEdited = ESelectedCmd;
                ShowSimCmdStuff = false;
                ShowCmdStuff = true;

                using (CmdView.DeferRefresh())
                {
                    CmdView.Filter = null;
                    CmdView.SortDescriptions.Add(new SortDescription(nameof(ECommand.SpknCmd), ListSortDirection.Ascending));
                    OnPropertyChanged(nameof(CmdView));
                }

                if (ESelectedCmd != null)
                {
                    foreach (var spkcmd in ECommands)
                    {
                        if (spkcmd.SpknCmd == CmdBeingEdited.SpknCmd)
                        {
                            CmdView.MoveCurrentToFirst();
                            CmdView.MoveCurrentTo(CmdBeingEdited);
                        }
                    }
                }
                
            }
        }




        /// <summary>
        /// An empty ESelectedKey is the signal KeyDown waits for before it captures the next key.
        /// </summary>
        private void GoToEditKey()
        {
            ESelectedKey = string.Empty;
            IsEditKeyActive = true;
        }
        private void CancelEditKey()
        {
            // Ends key capture without touching ESelectedKey.
            IsEditKeyActive = false;
        }
        /// <summary>
        /// Casts the virtual-key code to the Windows Forms Keys name, in which the Alt keys are
        /// LMenu and RMenu. While KeyComboToggle is on, each press of a left or right Shift, Alt or
        /// Ctrl key flips its own toggle. For example, pressing LShiftKey twice turns LShiftToggle
        /// on and then off.
        /// </summary>
        private void KeyPressed(int input)
        {
            string keyCode = ((Keys)input).ToString();
            if (KeyComboToggle)
            {
                if (keyCode == "LShiftKey")
                {
                    if (LShiftToggle) { LShiftToggle = false; }
                    else { LShiftToggle = true; }
                }
                else if (keyCode == "RShiftKey")
                {
                    if (RShiftToggle) { RShiftToggle = false; }
                    else { RShiftToggle = true; }
                }
                else if (keyCode == "LMenu")
                {
                    if (LAltToggle) { LAltToggle = false; }
                    else { LAltToggle = true; }
                }
                else if (keyCode == "RMenu")
                {
                    if (RAltToggle) { RAltToggle = false; }
                    else { RAltToggle = true; }
                }
                else if (keyCode == "LControlKey")
                {
                    if (LCtrlToggle) { LCtrlToggle = false; }
                    else { LCtrlToggle = true; }
                }
                else if (keyCode == "RControlKey")
                {
                    if (RCtrlToggle) { RCtrlToggle = false; }
                    else { RCtrlToggle = true; }
                }
            }
        }



        /// <summary>
        /// Captures one key name into ESelectedKey, and only while ESelectedKey is empty, as
        /// GoToEditKey leaves it. A Windows key is never captured and keeps editing active. With
        /// KeyComboToggle on, the six Shift, Alt and Ctrl keys are skipped so KeyPressed can
        /// combine them. For example, LShiftKey followed by A stores "A". Any stored key ends
        /// editing.
        /// </summary>
        private void KeyDown(int input)
        {
            string keyCode = ((Keys)input).ToString();
            if (ESelectedKey == string.Empty)
            {
                if (KeyComboToggle)
                {
                    // The empty branches let modifier keys pass without being captured while
                    // combos are on.
                    if (keyCode == "LShiftKey")
                    { }
                    else if (keyCode == "RShiftKey")
                    { }
                    else if (keyCode == "LMenu")
                    { }
                    else if (keyCode == "RMenu")
                    { }
                    else if (keyCode == "LControlKey")
                    { }
                    else if (keyCode == "RControlKey")
                    { }
                    else if (keyCode == "LWin")
                    { 
                        IsEditKeyActive = true; 
                    }
                    else if (keyCode == "RWin")
                    { 
                        IsEditKeyActive = true; 
                    }
                    else
                    {
                        ESelectedKey = keyCode;
                        IsEditKeyActive = false;
                    }


                }
                else if (keyCode == "LWin")
                {
                    IsEditKeyActive = true;
                }
                else if (keyCode == "RWin")
                {       
                    IsEditKeyActive = true;
                }
                else
                {
                    ESelectedKey = keyCode;
                    IsEditKeyActive = false;
                }


            }
        }


        /// <summary>
        /// Starts recording and locks the arrow and mouse controls. For MouseType "MouseRecord", it
        /// appends three actions to ESelectedCmd: a release, a MouseMove carrying HoldBetween,
        /// Repeat and the two scales, and a second release. The MouseMove becomes ESelectedAction.
        /// It then starts listening unless ODDIsActive is set, and plays a start sound chosen by
        /// comparing MouseType with BtnSound().
        /// </summary>
        private void StartMouseRecording()
        {
            ShowErrorMessage = false;
            UnLockAdjustArrows = false;
            ShowMouseRecBtn = false;
            ShowMouseStopBtn = true;
            MouseButtonsEnabled = false;

            if (MouseType == "MouseRecord")
            {
                ECommand.EAction action = new ECommand.EAction
                {
                    EType = "MouseMultiClick",
                    EValue = "Release",
                    EHold = 0,
                    ERepeat = 0
                };

                ESelectedCmd.ActionList.Add(action);

                string first = "0";
                string second = "0";

                // -1 and 1 are both non-zero, which StopMouseRecording requires before it
                // overwrites the positions from DaMousePoint.
                EMousePosX = -1;
                EMousePosY = 1;

                // The MouseMove starts with both coordinates "0", joined by UniqueString so the
                // two parts can be split apart again.
                string together = string.Join(UniqueString, new string[] { first, second });

                ECommand.EAction actiondefaultmouse = new ECommand.EAction
                {
                    EType = "MouseMove",
                    EValue = together,
                    EHold = HoldBetween,
                    ERepeat = Repeat,
                    Flag1 = XScale.ToString(),
                    Flag2 = YScale.ToString(),
                };
                ESelectedCmd.ActionList.Add(actiondefaultmouse);
                ESelectedAction = actiondefaultmouse;


                ECommand.EAction action2 = new ECommand.EAction
                {
                    EType = "MouseMultiClick",
                    EValue = "Release",
                    EHold = 0,
                    ERepeat = 0
                };
                ESelectedCmd.ActionList.Add(action2);

                // The starting position -1 and 1, joined by UniqueString, is pushed onto
                // LastCords.
                string cords = string.Join(UniqueString, new object[] { EMousePosX, EMousePosY });
                LastCords.Add(cords);
            }

            // When ODDIsActive the listening tasks already run (they start with the designer), so
            // they are started here only otherwise. StopMouseRecording mirrors this by skipping
            // StopTasksListening.
            if (!ODDIsActive)
            {
                StartTasksListening();
            }

            if (MouseType == BtnSound())
            {
                // The sound is played only when the file exists; a missing file is reported
                // through Globals.Errors.CantFindMp3Error instead.
                string path = Path.Combine(Globals.SoundsFolder, "ButtonRecordStart.mp3");
                if (File.Exists(path))
                {
                    try
                    {
                        AudioPlaybackEngine.Instance.PlaySound(path);

                    }
                    catch (Exception ex)
                    {
                        // A playback failure is reported and swallowed, so recording still starts
                        // without the sound.
                        Globals.Errors.Mp3PlaybackError();
                    }
                }
                else
                {
                    Globals.Errors.CantFindMp3Error(path);
                }
            }
            else
            {
                string path = Path.Combine(Globals.SoundsFolder, "MouseRecordStart.mp3");
                if (File.Exists(path))
                {
                    try
                    {
                        AudioPlaybackEngine.Instance.PlaySound(path);

                    }
                    catch (Exception ex)
                    {
                        Globals.Errors.Mp3PlaybackError();
                    }
                }
                else
                {
                    Globals.Errors.CantFindMp3Error(path);
                }
            }
        }




        /// <summary>
        /// Ends recording and restores the controls; listening is stopped only when ODDIsActive is
        /// false. If DaMousePoint is set and both positions are non-zero, the positions are parsed
        /// from its "x,y" text. For example, "640,360" gives EMousePosX 640 and EMousePosY 360.
        /// Convert.ToInt32 throws if either part is not an integer.
        /// </summary>
        private void StopMouseRecording()
        {
            UnLockAdjustArrows = true;
            if (!ODDIsActive)
            {
                StopTasksListening();

            }
            ShowMouseRecBtn = true;
            ShowMouseStopBtn = false;
            ShowErrorMessage = false;
            MouseButtonsEnabled = true;

            if (DaMousePoint != null)
            {
                string Xcor = DaMousePoint;
                if (EMousePosX != 0 && EMousePosY != 0)
                {
                    EMousePosX = Convert.ToInt32(Xcor.Split(',')[0]);
                    EMousePosY = Convert.ToInt32(Xcor.Split(',')[1]);
                }
            }


        }


        /// <summary>
        /// Polls both controllers every 15 ms on a worker task while ListeningForButtonPress is
        /// true. The first exception ends the loop and is only traced. Anything set from
        /// GetJoyButton or GetXboxButton is therefore set off the UI thread.
        /// </summary>
        private async Task ListenFor()
        {
            await Task.Run(() =>
                            {
                                try
                                {
                                    while (ListeningForButtonPress)
                                    {
                                        GetJoyButton();
                                        GetXboxButton();
                                        System.Threading.Thread.Sleep(15);
                                    }
                                }
                                catch (Exception er)
                                {
                                    System.Diagnostics.Trace.TraceError("Error in ListenFor: " + er.ToString());                                                         
                                }           
           
       });
}

        /// <summary>
        /// Timer-style handler that runs a single Xbox poll.
        /// </summary>
        private void XboxListenTick(object sender, EventArgs e)
        {
            GetXboxButton();
        }

        /// <summary>
        /// Timer-style handler that runs a single joystick poll.
        /// </summary>
        private void JoyListenTick(object sender, EventArgs e)
        {
            GetJoyButton();
        }

        /// <summary>
        /// Event handler that forwards to ExecuteCMD.
        /// </summary>
        private void AddCMD(object sender, EventArgs e)
        {
            ExecuteCMD();
        }

        /// <summary>
        /// Reads one state snapshot of ActiveXboxController and tests each button flag in the order
        /// below. Each pressed button overwrites CBBXboxButton and reruns the stop and duplicate
        /// checks, so when several buttons are held the last one tested wins; Y beats X, for
        /// example. A disconnected controller ends listening, starts ListenFor again without
        /// awaiting it, and shows an error.
        /// </summary>
        private void GetXboxButton()
        {
            if (!ActiveXboxController.IsConnected)
            {
                StopXboxListen();
                ListenFor();
                ErrorMessage = "No Xbox controller is connected.";
                ShowErrorMessage = true;
                return;
            }
            var state = ActiveXboxController.GetState();

            // HasFlag tests a single bit of the button mask, so buttons held together are each
            // detected.
            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.DPadUp))
            {
                CBBXboxButton = "DPadUp";            
                StopXboxListen();
                CheckBtnForHTTC();
            }

            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.DPadDown))
            {
                CBBXboxButton = "DPadDown";                
                StopXboxListen();
                CheckBtnForHTTC();

            }

            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.DPadLeft))
            {
                CBBXboxButton = "DPadLeft";
                StopXboxListen();
                CheckBtnForHTTC();
            }

            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.DPadRight))
            {
                CBBXboxButton = "DPadRight";
                StopXboxListen();
                CheckBtnForHTTC();
            }

            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.Start))
            {
                CBBXboxButton = "Start";
                StopXboxListen();
                CheckBtnForHTTC();
            }

            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.Back))
            {
                CBBXboxButton = "Back";
                StopXboxListen();
                CheckBtnForHTTC();
            }

            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.LeftThumb))
            {
                CBBXboxButton = "LeftThumb";
                StopXboxListen();
                CheckBtnForHTTC();
            }

            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.RightThumb))
            {
                CBBXboxButton = "RightThumb";
                StopXboxListen();
                CheckBtnForHTTC();
            }

            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.LeftShoulder))
            {
                CBBXboxButton = "LeftShoulder";
                StopXboxListen();
                CheckBtnForHTTC();
            }
            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.RightShoulder))
            {
                CBBXboxButton = "RightShoulder";
                StopXboxListen();
                CheckBtnForHTTC();
            }
            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.A))
            {
                CBBXboxButton = "A";
                StopXboxListen();
                CheckBtnForHTTC();
            }
            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.B))
            {
                CBBXboxButton = "B";
                StopXboxListen();
                CheckBtnForHTTC();
            }
            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.X))
            {
                CBBXboxButton = "X";
                StopXboxListen();
                CheckBtnForHTTC();
            }
            if (state.Gamepad.Buttons.HasFlag(SharpDX.XInput.GamepadButtonFlags.Y))
            {
                CBBXboxButton = "Y";
                StopXboxListen();
                CheckBtnForHTTC();
            }
        }

        //used to test if you are adding the same button you already have
        public void CheckBtnForHTTC()
        {
            // A match with Globals.Settings.LastXboxButton clears the captured button and shows
            // the in-use error. Any other button hides the error message.
            if (Globals.Settings.LastXboxButton == CBBXboxButton)
            {
                CBBXboxButton = string.Empty;
                ErrorMessage = "That button is already in use.";
                ShowErrorMessage = true;
            }
            else
            {
                ShowErrorMessage = false;
            }
        }

        /// <summary>
        /// Starts ListenFor first, without awaiting it. The connection check then only decides the
        /// UI state and whether a Controller is opened. When one is connected, the controller for
        /// user index One becomes the active one and the UI switches to listening.
        /// </summary>
        private void StartListenForXBox()
        {
            ListenFor();
            if (!XBoxConnected)
            {
                ShowXboxStopBtn = false;
                ShowXboxRecBtn = true;
                ErrorMessage = "No Xbox controller is connected.";
                ShowErrorMessage = true;
            }
            else
            {
                Index = UserIndex.One;
                ActiveXboxController = new Controller(Index);
                ShowErrorMessage = false;
                TogglesEnabled = false;
                ShowXboxRecBtn = false;
                ShowXboxStopBtn = true;
                ListeningForXBox = true;
                HelpContent = "Press a button on your Xbox controller.";
            }
        }

        /// <summary>
        /// Puts the Xbox controls back into record mode. Only ListeningForXBox is cleared; the
        /// ListenFor loop keeps running while ListeningForButtonPress stays true.
        /// </summary>
        private void StopXboxListen()
        {
            TogglesEnabled = true;
            ShowXboxStopBtn = false;
            ShowXboxRecBtn = true;
            ListeningForXBox = false;
            ShowErrorMessage = false;
            HelpContent = "Click record to listen for an Xbox controller button.";
        }

        /// <summary>
        /// Drains ActiveJoystick1's buffered DirectInput updates. The last update whose offset name
        /// contains "Buttons" and whose value is 128, the pressed state, sets CBBJoyButton. For
        /// example, pressing the fourth button yields "Buttons3". Release updates, with value 0,
        /// are ignored. A new button stops listening, while the button in
        /// Globals.Settings.LastJoyButton is rejected with an error.
        /// </summary>
        private void GetJoyButton()
        {
            try
            {
                var datas = ActiveJoystick1.GetBufferedData();
                bool JoyButtonPress = false;

                foreach (var state in datas)
                {
                    if (state.Offset.ToString().Contains("Buttons") && state.Value == 128)
                    {
                        CBBJoyButton = state.Offset.ToString();
                        JoyButtonPress = true;
                    }
                }

                if (JoyButtonPress)
                {
                    if (Globals.Settings.LastJoyButton == CBBJoyButton)
                    {
                        CBBJoyButton = string.Empty;
                        ErrorMessage = "That button is already in use.";
                        ShowErrorMessage = true;
                    }
                    else
                    {
                        ShowErrorMessage = false;
                        StopJoystickListening();
                    }
                }
            }
            catch (SharpDX.SharpDXException er)
            {
                // A lost or unacquired device stops listening, starts ListenFor again and shows an
                // error. Other SharpDX result codes are caught and ignored. Non-SharpDX exceptions
                // reach the catch in ListenFor.
                if (er.ResultCode == SharpDX.DirectInput.ResultCode.NotAcquired || er.ResultCode == SharpDX.DirectInput.ResultCode.InputLost)
                {
                    StopJoystickListening();
                    ListenFor();
                    ErrorMessage = "The connection to the joystick was lost.";
                    ShowErrorMessage = true;

                }
            }
        }
    }
}
