/*
 * Handles the designer's editing commands: clamped one-step changes to numeric settings,
 * reordering the actions of the selected command, picking icon, program and sound files, deleting
 * a mode's folder, and reading plugin XML records into the bound lists. The steppers and move
 * methods act directly on bound properties such as ESelectedAction and ESelectedCmd, so those
 * selections must be set before they run. The sound pickers store paths relative to
 * Globals.PluginsDirectory, inside a sound folder named under ModeBeingEdited.GPName, and convert
 * files from outside Globals.ProgramDirectory to MP3. The XML readers scan every matching file
 * under a folder and turn each element carrying the plugin attribute into a GPDetail added to
 * InstalledPlugins or Modes. Most file-system errors are reported through Globals.Errors and
 * processing continues.
 */
using Resourses = PluginDesigner.Properties.Resources;
using PluginDesigner.Models;
using static PluginDesigner.Models.CatEnum;
using static PluginDesigner.Models.ECommand;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Xml;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : SimpleWPF.ViewModels.NavigationViewModelBase
    {
        /// <summary>
        /// Steps XScaleEnd up by 0.01 while it is below 1; the check comes before the step, so a
        /// value on the 0.01 grid goes from 0.99 to exactly 1.00 and then stops.
        /// </summary>
        private void IncreaseXScaleEnd()
        {
            if (XScaleEnd >= 1) return;
            XScaleEnd += 0.01;
            // Rounding to two places removes binary floating-point drift: 0.1 + 0.01 gives
            // 0.11000000000000001, which rounds back to 0.11, so repeated steps stay on the 0.01
            // grid and the bound checks compare clean values.
            XScaleEnd = Math.Round(XScaleEnd, 2);
        }

        /// <summary>
        /// Mirror of the increase: steps YScaleEnd down by 0.01 with a floor of -1, rounding after
        /// each step for the same reason.
        /// </summary>
        private void DecreaseYScaleEnd()
        {
            if (YScaleEnd <= -1) return;
            YScaleEnd -= 0.01;
            YScaleEnd = Math.Round(YScaleEnd, 2);
        }

        /// <summary>
        /// Raises YScaleEnd by 0.01 up to 1, so these two steppers keep YScaleEnd within -1 to 1.
        /// </summary>
        private void IncreaseYScaleEnd()
        {
            if (YScaleEnd >= 1) return;
            YScaleEnd += 0.01;
            YScaleEnd = Math.Round(YScaleEnd, 2);
        }

        /// <summary>
        /// Moves the edited mouse X position by one unit; this pair holds EMousePosX within -100000
        /// to 100000, and a value already at or past a bound is left as it is.
        /// </summary>
        private void IncreaseMousePosX()
        {
            if (EMousePosX >= 100000) return;
            else { EMousePosX += 1; }
        }

        private void DecreaseMousePosX()
        {
            if (EMousePosX <= -100000) return;
            else { EMousePosX -= 1; }
        }

        /// <summary>
        /// Same one-unit stepping for EMousePosY, with the same bounds of -100000 and 100000.
        /// </summary>
        private void IncreaseMousePosY()
        {
            if (EMousePosY >= 100000) return;
            else { EMousePosY += 1; }
        }

        private void DecreaseMousePosY()
        {
            if (EMousePosY <= -100000) return;
            else { EMousePosY -= 1; }
        }

        /// <summary>
        /// This pair keeps Repeat between 0 and 999; decreasing at 0 does nothing, so the count
        /// never turns negative through these methods.
        /// </summary>
        private void DecreaseRepeat()
        {
            if (Repeat <= 0) return;
            else { Repeat -= 1; }
        }

        private void IncreaseRepeat()
        {
            if (Repeat >= 999) return;
            else { Repeat += 1; }
        }

        /// <summary>
        /// Changes the hold value of the action currently selected in the action list, held within
        /// 0 to 999999; ESelectedAction is dereferenced without a check, so an action must be
        /// selected.
        /// </summary>
        private void DecreaseActionHold()
        {
            if (ESelectedAction.EHold <= 0) return;
            else { ESelectedAction.EHold -= 1; }
        }

        private void IncreaseActionHold()
        {
            if (ESelectedAction.EHold >= 999999) return;
            else { ESelectedAction.EHold += 1; }
        }

        /// <summary>
        /// The per-action repeat count is held within 0 to 999, the same range as the command-level
        /// Repeat stepper.
        /// </summary>
        private void DecreaseActionRepeat()
        {
            if (ESelectedAction.ERepeat <= 0) return;
            else { ESelectedAction.ERepeat -= 1; }
        }

        private void IncreaseActionRepeat()
        {
            if (ESelectedAction.ERepeat >= 999) return;
            else { ESelectedAction.ERepeat += 1; }
        }

        /// <summary>
        /// HoldBetween, HoldBefore and HoldAfter share the 0 to 999999 range used for the action
        /// hold, each stepped by one.
        /// </summary>
        private void DecreaseHoldBetween()
        {
            if (HoldBetween <= 0) return;
            else { HoldBetween -= 1; }
        }

        private void IncreaseHoldBetween()
        {
            if (HoldBetween >= 999999) return;
            else { HoldBetween += 1; }
        }

        private void DecreaseHoldBefore()
        {
            if (HoldBefore <= 0) return;
            else { HoldBefore -= 1; }
        }

        private void IncreaseHoldBefore()
        {
            if (HoldBefore >= 999999) return;
            else { HoldBefore += 1; }
        }

        private void DecreaseHoldAfter()
        {
            if (HoldAfter <= 0) return;
            else { HoldAfter -= 1; }
        }

        private void IncreaseHoldAfter()
        {
            if (HoldAfter >= 999999) return;
            else { HoldAfter += 1; }
        }

        /// <summary>
        /// ScrollAmount steps by one within 0 to 10000.
        /// </summary>
        private void DecreaseScrollAmount()
        {
            if (ScrollAmount <= 0) return;
            else { ScrollAmount -= 1; }
        }

        private void IncreaseScrollAmount()
        {
            if (ScrollAmount >= 10000) return;
            else { ScrollAmount += 1; }
        }

        #region Move (Actions) Up/Down methods

        /// <summary>
        /// Moves the selected action one place toward the front of the selected command's
        /// ActionList and keeps the selection on it; nothing happens when no action is selected or
        /// it is already first.
        /// </summary>
        private void MoveActionUp()
        {
            if (ESelectedAction != null)
            {
                // The position comes from an object lookup, so the selected action has to be an
                // element of ESelectedCmd.ActionList for the index to be meaningful.
                int curr = ESelectedCmd.ActionList.IndexOf(ESelectedAction);
                int dest = curr - 1;
                if (curr != 0)
                {
                    // ObservableCollection.Move shifts the item and raises a single move
                    // notification, so bound list views reorder without a separate remove and
                    // insert.
                    ESelectedCmd.ActionList.Move(curr, dest);
                    // SelectedActionIndex follows the item to its new slot; for example, moving
                    // the action at index 3 leaves the index at 2.
                    SelectedActionIndex = dest;
                    // When the action lands at index 0, the selection object is not reassigned and
                    // stays on the moved action.
                    if (dest != 0)
                    {
                        ESelectedAction = ESelectedCmd.ActionList[SelectedActionIndex - 1];
                        // This assignment decides the final selection: the element at the new
                        // index, which is the moved action itself; the line above sets its new
                        // neighbour only until this line runs.
                        ESelectedAction = ESelectedCmd.ActionList.ElementAt(SelectedActionIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected action one place toward the end and keeps it selected; the last item
        /// is not moved.
        /// </summary>
        private void MoveActionDown()
        {
            if (ESelectedAction != null)
            {
                int curr = ESelectedCmd.ActionList.IndexOf(ESelectedAction);
                int dest = curr + 1;
                // Counting through Cast gives the list length; the move is allowed only while curr
                // is below the last index, so in a list of 4 items curr 2 may move to 3 but curr 3
                // may not.
                if (curr < ESelectedCmd.ActionList.Cast<EAction>().Count() - 1)
                {
                    ESelectedCmd.ActionList.Move(curr, dest);
                    SelectedActionIndex = dest;
                    // With the action found in the list, dest is at least 1 here, so the selection
                    // is refreshed from the new index after each move.
                    if (dest != 0)
                    {
                        ESelectedAction = ESelectedCmd.ActionList[SelectedActionIndex - 1];
                        ESelectedAction = ESelectedCmd.ActionList.ElementAt(SelectedActionIndex);
                    }
                }
            }
        }

        #endregion //Move (Actions) Up/Down methods

        #region File Open Click Methods
        /// <summary>
        /// Opens an image picker through _dialogService and takes the chosen path as the new plugin
        /// icon; a dialog that returns null or an empty string changes nothing.
        /// </summary>
        private void LoadPluginIcon()
        {
            string loadedFile = _dialogService.LoadImageDialog();

            if (!string.IsNullOrEmpty(loadedFile))
            {
                // Both properties receive the same full path of the picked image; the image file
                // is not copied anywhere.
                OrignialPluginIconPath = loadedFile;
                ENewPluginIcon = loadedFile;

                // A successful pick clears any error message shown by the view.
                ShowErrorMessage = false;
            }
        }

        /// <summary>
        /// Picks an application path and stores it as the selected key; a whitespace-only result is
        /// treated like a cancelled dialog.
        /// </summary>
        private void LoadApp()
        {
            string loadedFile = _dialogService.LoadAppDialog();

            if (!string.IsNullOrWhiteSpace(loadedFile))
            {
                ESelectedKey = loadedFile;
                ShowErrorMessage = false;
            }
        }

        /// <summary>
        /// Lets the user pick a sound file and stores in ESelectedKey a path relative to
        /// Globals.PluginsDirectory, under the edited plugin's sound folder. A file already there
        /// by the same name is reused, a file whose path contains Globals.ProgramDirectory is
        /// copied unchanged, and any other file is converted to MP3.
        /// </summary>
        private void LoadSoundFile()
        {
            string loadedFile = _dialogService.LoadMp3Dialog();

            if (!string.IsNullOrWhiteSpace(loadedFile))
            {
                ShowErrorMessage = false;

                // Copy file to SoundFiles and Change settings to full relative path:
                string fileName = Path.GetFileName(loadedFile);
                // For plugin Foo and a picked C:\Music\beep.wav, fullPath is
                // PluginsDirectory\Foo\SoundFiles\beep.wav and relativePath is
                // Foo\SoundFiles\beep.wav, the relative form that is stored.
                string fullPath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, fileName);
                string relativePath = Path.Combine(ModeBeingEdited.GPName, Resourses.SoundFiles, fileName);
                string directoryPath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles);

                // The folder is created before any copy or encode writes into it; a creation
                // failure is reported and the method carries on.
                if (!Directory.Exists(directoryPath))
                {
                    try
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    catch (IOException e)
                    {
                        Globals.Errors.IOError(e.Message, directoryPath);
                    }
                }

                // Check if already exists in PluginFolder/SoundFiles/
                if (!File.Exists(fullPath))
                {
                    // If the file is inside the program folder, copy it as is and set the rel path
                    if (loadedFile.Contains(Globals.ProgramDirectory))
                    {
                        // The program-folder test is a substring match on the picked path;
                        // File.Copy here does not overwrite, and fullPath has just been checked to
                        // be absent.
                        try
                        {
                            File.Copy(loadedFile, fullPath);
                        }
                        catch (IOException e)
                        {
                            Globals.Errors.IOError(e.Message, directoryPath);
                        }
                        ESelectedKey = relativePath;
                    }
                    else
                    {
                        // Both start as the EmptyString resource; tmpFile is filled once the WAV
                        // path is known so the cleanup below can find it, and returnFile is filled
                        // only after encoding succeeds.
                        string tmpFile = Resourses.EmptyString;
                        string returnFile = Resourses.EmptyString;

                        // Convert audio file to PCM .wav pre-reencoding
                        try
                        {
                            // Media Foundation decodes the picked file and the resampler converts
                            // it to 44100 Hz; both are disposed as soon as the WAV has been
                            // written.
                            using (var reader = new NAudio.Wave.MediaFoundationReader(loadedFile))
                            using (var resampler = new NAudio.Wave.MediaFoundationResampler(reader, 44100))
                            {
                                // The intermediate WAV takes the picked file's name without its
                                // extension plus the WavFormat suffix, in the same sound folder,
                                // so it sits next to where the MP3 will go.
                                string rawName = Path.GetFileNameWithoutExtension(fileName);
                                string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                path += Resourses.WavFormat;
                                tmpFile = path;
                                NAudio.Wave.WaveFileWriter.CreateWaveFile(path, resampler);
                            }

                            // Encode .wav audio to .mp3
                            using (var reader = new NAudio.Wave.MediaFoundationReader(tmpFile))
                            {
                                // The MP3 is named from the same base name with the MpThreeFormat
                                // suffix, while the File.Exists test above used the picked file's
                                // original name with its own extension; picking beep.flac
                                // therefore checks for beep.flac but writes beep with the MP3
                                // suffix.
                                string rawName = Path.GetFileNameWithoutExtension(fileName);
                                string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                path += Resourses.MpThreeFormat;
                                // Encodes the temporary WAV to MP3 through Media Foundation with a
                                // requested bit rate of 192000 bits per second.
                                NAudio.Wave.MediaFoundationEncoder.EncodeToMp3(reader, path, 192000);
                                // returnFile is relative to Globals.PluginsDirectory, so this
                                // branch stores a key of the same form as the copy and reuse
                                // branches.
                                string returnPath = Path.Combine(ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                returnPath += Resourses.MpThreeFormat;
                                returnFile = returnPath;
                            }

                            try
                            {
                                // The temporary WAV is removed only after the MP3 has been
                                // written; a failed delete is reported but does not stop the new
                                // key from being set.
                                File.Delete(tmpFile); // remove intermediate file
                            }
                            catch (IOException e)
                            {
                                Globals.Errors.IOError(e.Message, directoryPath);
                            }

                            // Set to rel path
                            ESelectedKey = returnFile;
                        }
                        catch (IOException e)
                        {
                            // An IOException thrown during decoding or encoding is reported
                            // against fullPath and leaves ESelectedKey with its previous value.
                            Globals.Errors.IOError(e.Message, fullPath);
                        }
                    }
                }
                else
                {
                    // Set file key to relative path if inputted file already exists
                    ESelectedKey = relativePath;
                }
            }
        }

        /// <summary>
        /// Same pick, reuse, copy or convert sequence as LoadSoundFile, but the resulting relative
        /// path goes to ESelectedOppositeMp3.
        /// </summary>
        private void LoadOppositeMp3()
        {
            string loadedFile = _dialogService.LoadMp3Dialog();

            if (!string.IsNullOrWhiteSpace(loadedFile))
            {
                ShowErrorMessage = false;

                // Copy file to SoundFiles and Change settings to full relative path:
                string fileName = Path.GetFileName(loadedFile);
                // Paths depend on ModeBeingEdited.GPName, so the plugin being edited must be set
                // before this picker runs.
                string fullPath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, fileName);
                string relativePath = Path.Combine(ModeBeingEdited.GPName, Resourses.SoundFiles, fileName);
                string directoryPath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles);

                if (!Directory.Exists(directoryPath))
                {
                    try
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    catch (IOException e)
                    {
                        Globals.Errors.IOError(e.Message, directoryPath);
                    }
                }

                // Check if already exists in PluginFolder/SoundFiles/
                if (!File.Exists(fullPath))
                {
                    // If the file is inside the program folder, copy it as is and set the rel path
                    if (loadedFile.Contains(Globals.ProgramDirectory))
                    {
                        try
                        {
                            File.Copy(loadedFile, fullPath);
                        }
                        catch (IOException e)
                        {
                            Globals.Errors.IOError(e.Message, directoryPath);
                        }
                        // In the copy branch the opposite sound key is the relative path of the
                        // copied file, keeping its original name and extension.
                        ESelectedOppositeMp3 = relativePath;
                    }
                    else
                    {
                        string tmpFile = Resourses.EmptyString;
                        string returnFile = Resourses.EmptyString;

                        // Convert audio file to PCM .wav pre-reencoding
                        try
                        {
                            // The same two Media Foundation passes as in LoadSoundFile: resample
                            // to 44100 Hz into a temporary WAV, then encode that WAV to MP3.
                            using (var reader = new NAudio.Wave.MediaFoundationReader(loadedFile))
                            using (var resampler = new NAudio.Wave.MediaFoundationResampler(reader, 44100))
                            {
                                string rawName = Path.GetFileNameWithoutExtension(fileName);
                                string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                path += Resourses.WavFormat;
                                tmpFile = path;
                                NAudio.Wave.WaveFileWriter.CreateWaveFile(path, resampler);
                            }

                            // Encode .wav audio to .mp3
                            using (var reader = new NAudio.Wave.MediaFoundationReader(tmpFile))
                            {
                                string rawName = Path.GetFileNameWithoutExtension(fileName);
                                string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                path += Resourses.MpThreeFormat;
                                NAudio.Wave.MediaFoundationEncoder.EncodeToMp3(reader, path, 192000);
                                string returnPath = Path.Combine(ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                returnPath += Resourses.MpThreeFormat;
                                returnFile = returnPath;
                            }

                            try
                            {
                                File.Delete(tmpFile); // remove intermediate file
                            }
                            catch (IOException e)
                            {
                                Globals.Errors.IOError(e.Message, directoryPath);
                            }

                            // Set to rel path
                            ESelectedOppositeMp3 = returnFile;
                        }
                        catch (IOException e)
                        {
                            Globals.Errors.IOError(e.Message, fullPath);
                        }
                    }
                }
                else
                {
                    // Set file key to relative path if inputted file already exists
                    ESelectedOppositeMp3 = relativePath;
                }
            }
        }

        /// <summary>
        /// Same sequence again, with the resulting relative path stored in ESelectedPrimaryMp3.
        /// </summary>
        private void LoadPrimaryMp3()
        {
            string loadedFile = _dialogService.LoadMp3Dialog();

            if (!string.IsNullOrWhiteSpace(loadedFile))
            {
                ShowErrorMessage = false;

                // Copy file to SoundFiles and Change settings to full relative path:
                string fileName = Path.GetFileName(loadedFile);
                // As in the other pickers, the folder comes from ModeBeingEdited.GPName, so the
                // primary sound lands in the edited plugin's sound folder.
                string fullPath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, fileName);
                string relativePath = Path.Combine(ModeBeingEdited.GPName, Resourses.SoundFiles, fileName);
                string directoryPath = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles);

                if (!Directory.Exists(directoryPath))
                {
                    try
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    catch (IOException e)
                    {
                        Globals.Errors.IOError(e.Message, directoryPath);
                    }
                }

                // Check if already exists in PluginFolder/SoundFiles/
                if (!File.Exists(fullPath))
                {
                    // If the file is inside the program folder, copy it as is and set the rel path
                    if (loadedFile.Contains(Globals.ProgramDirectory))
                    {
                        try
                        {
                            File.Copy(loadedFile, fullPath);
                        }
                        catch (IOException e)
                        {
                            Globals.Errors.IOError(e.Message, directoryPath);
                        }
                        ESelectedPrimaryMp3 = relativePath;
                    }
                    else
                    {
                        string tmpFile = Resourses.EmptyString;
                        string returnFile = Resourses.EmptyString;

                        // Convert audio file to PCM .wav pre-reencoding
                        try
                        {
                            using (var reader = new NAudio.Wave.MediaFoundationReader(loadedFile))
                            using (var resampler = new NAudio.Wave.MediaFoundationResampler(reader, 44100))
                            {
                                string rawName = Path.GetFileNameWithoutExtension(fileName);
                                string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                path += Resourses.WavFormat;
                                tmpFile = path;
                                NAudio.Wave.WaveFileWriter.CreateWaveFile(path, resampler);
                            }

                            // Encode .wav audio to .mp3
                            using (var reader = new NAudio.Wave.MediaFoundationReader(tmpFile))
                            {
                                string rawName = Path.GetFileNameWithoutExtension(fileName);
                                string path = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                path += Resourses.MpThreeFormat;
                                // The primary sound uses the same requested MP3 bit rate of 192000
                                // as the other two pickers.
                                NAudio.Wave.MediaFoundationEncoder.EncodeToMp3(reader, path, 192000);
                                string returnPath = Path.Combine(ModeBeingEdited.GPName, Resourses.SoundFiles, rawName);
                                returnPath += Resourses.MpThreeFormat;
                                returnFile = returnPath;
                            }

                            try
                            {
                                File.Delete(tmpFile); // remove intermediate file
                            }
                            catch (IOException e)
                            {
                                Globals.Errors.IOError(e.Message, directoryPath);
                            }

                            // Set to rel path
                            ESelectedPrimaryMp3 = returnFile;
                        }
                        catch (IOException e)
                        {
                            Globals.Errors.IOError(e.Message, fullPath);
                        }
                    }
                }
                else
                {
                    // Set file key to relative path if inputted file already exists
                    ESelectedPrimaryMp3 = relativePath;
                }
            }
        }
        #endregion

        #region Delete Methods

        #region Notes Edit Mode

        /// <summary>
        /// Switches the notes area into editing; this pair always sets the two flags to opposite
        /// values, so the view is either in the edit state or the saved state.
        /// </summary>
        private void EnableNotesEdit()
        {
            NotesEditMode = true;
            NotesSaveMode = false;
        }

        /// <summary>
        /// Leaves editing and marks the notes as saved; this method only changes the two flags and
        /// writes no notes text itself.
        /// </summary>
        private void SaveNotes()
        {
            NotesEditMode = false;
            NotesSaveMode = true;
        }

        #endregion //Notes Edit

        /// <summary>
        /// Delete a designated Mode.
        /// </summary>
        /// <param name="folder">The folder of the mode being deleted.</param>
        private void DeleteModeFolder(string folder)
        {
            // The outer try catches failures while listing files or folders, which end the whole
            // deletion; failures on single items are caught inside and the loop goes on to the
            // next item.
            try
            {
                // Delete all non sub folder files.
                foreach (var file in Directory.GetFiles(folder, Resourses.AllFilePattern, SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (IOException e)
                    {
                        Globals.Errors.IOError(e.Message, file);
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        Globals.Errors.AccessError(e.Message, file);
                    }

                }

                // Delete all "sub" Folders.
                // Deepest first, so that each folder is empty of folders when it is deleted.
                foreach (var subDir in Directory.GetDirectories(folder, Resourses.AllFolderPattern, SearchOption.AllDirectories).OrderByDescending(d => d.Length))
                {
                    // Ordering by path length works because a child folder's path is its parent's
                    // path plus a separator and a name, so for M\a and M\a\b the longer M\a\b
                    // comes first; sibling folders may come in any order.
                    foreach (var file in Directory.GetFiles(subDir, Resourses.AllFilePattern, SearchOption.AllDirectories))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (IOException e)
                        {
                            Globals.Errors.IOError(e.Message, file);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            Globals.Errors.AccessError(e.Message, file);
                        }
                    }

                    // Delete folder after its files are removed.
                    try
                    {
                        // Directory.Delete without the recursive flag removes only an empty
                        // folder, so its files and deeper folders must already be gone; if one
                        // file could not be deleted, this call fails with an IOException that is
                        // reported.
                        Directory.Delete(subDir);
                    }
                    catch (IOException e)
                    {
                        Globals.Errors.IOError(e.Message, subDir);
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        Globals.Errors.AccessError(e.Message, subDir);
                    }

                }

                // Delete main folder
                try
                {
                    // Same non-recursive delete for the mode folder itself, which succeeds only
                    // when every file and subfolder above was removed.
                    Directory.Delete(folder);
                }
                catch (IOException e)
                {
                    Globals.Errors.IOError(e.Message, folder);
                }
                catch (UnauthorizedAccessException e)
                {
                    Globals.Errors.AccessError(e.Message, folder);
                }
            }
            catch (IOException e)
            {
                // Listing failures are reported against the ExpectedFolderPath resource text
                // rather than the folder argument.
                Globals.Errors.IOError(e.Message, Resourses.ExpectedFolderPath);
            }
            catch (UnauthorizedAccessException e)
            {
                // Access failures while listing are reported with the EmptyString resource in
                // place of a path.
                Globals.Errors.AccessError(e.Message, Resourses.EmptyString);
            }
        }

        #endregion //Delete Methods

        /// <summary>
        /// Updates the loaded commands. Use after .XML is parsed.
        /// </summary>
        /// <param name="eCommands">Enummerable of commands to be loaded.</param>
        public void LoadCmds(IEnumerable<ECommand> eCommands) // call after XML Parse
        {
            // A new collection replaces the old one instead of being filled in place, so the
            // change notification for ECommands is raised here to make bindings read the new
            // instance; the elements are copied in now, so later changes to the source sequence
            // are not seen.
            ECommands = new ObservableCollection<ECommand>(eCommands);
            OnPropertyChanged(nameof(ECommands));
        }

        public void LoadGPDetails(IEnumerable<GPDetail> gpdetails)
        {
            // Same replace-and-notify pattern for GPDetails.
            GPDetails = new ObservableCollection<GPDetail>(gpdetails);
            OnPropertyChanged(nameof(GPDetails));
        }

        /// <summary>
        /// Updates the loaded categorys. Use after .XML is parsed.
        /// </summary>
        /// <param name="eCats">Enummerable of categories to be loaded.</param>
        public void LoadCats(IEnumerable<Category> eCats) // call after XML Parse
        {
            // Same replace-and-notify pattern for ECategories.
            ECategories = new ObservableCollection<Category>(eCats);
            OnPropertyChanged(nameof(ECategories));
        }

        /// <summary>
        /// Gets selected mode's category list.
        /// </summary>
        /// <returns>Category selected mode's category list.</returns>
        public List<Category> GetCategoryList()
        {
            // Add a category for each name of the mode type's category enum
            List<Category> EnumValues = new List<Category>();
            #region Import Selected Modes Availible Catagory Enumerable Options
            // Builds one Category per name of the enum matching the edited mode's type:
            // CharacterCats for Globals.LightIn, VehicleCats for Globals.Lm, InterfaceCats for
            // Globals.ByeIn and MiscCats for Globals.ModeDes. Each brace-less if governs only the
            // foreach below it, and a mode type matching none gives an empty list.
            if(ModeBeingEdited.ModeType == Globals.LightIn)
            foreach (string value in Enum.GetNames(typeof(CharacterCats)))
            {
                // Only CatName is set on each new Category; names come in the order Enum.GetNames
                // returns, which follows the enum's underlying values.
                Category tempCategory = new Category();
                tempCategory.CatName = value;
                EnumValues.Add(tempCategory);
            }
            if (ModeBeingEdited.ModeType == Globals.Lm)
                foreach (string value in Enum.GetNames(typeof(VehicleCats)))
                {
                    Category tempCategory = new Category();
                    tempCategory.CatName = value;
                    EnumValues.Add(tempCategory);
                }
            if (ModeBeingEdited.ModeType == Globals.ByeIn)
                foreach (string value in Enum.GetNames(typeof(InterfaceCats)))
                {
                    Category tempCategory = new Category();
                    tempCategory.CatName = value;
                    EnumValues.Add(tempCategory);
                }
            if (ModeBeingEdited.ModeType == Globals.ModeDes)
                foreach (string value in Enum.GetNames(typeof(MiscCats)))
                {
                    Category tempCategory = new Category();
                    tempCategory.CatName = value;
                    EnumValues.Add(tempCategory);
                }

            #endregion //Import Selected Modes Availible Catagory Enumerable Options

            return EnumValues;
        }

        public void LoadSelectedModeCats(IEnumerable<Category> eCats) // call after XML Parse
        {
            // Same replace-and-notify pattern for SelectedModeECategories, the list filled from
            // GetSelectedModeCategoryList.
            SelectedModeECategories = new ObservableCollection<Category>(eCats);
            OnPropertyChanged(nameof(SelectedModeECategories));
        }

        /// <summary>
        /// Gets selected mode's category list.
        /// </summary>
        /// <returns>Category selected mode's category list.</returns>
        public List<Category> GetSelectedModeCategoryList()
        {
            // Add a category for each name of the mode type's category enum
            List<Category> EnumValues = new List<Category>();
            #region Import Selected Modes Availible Catagory Enumerable Options
            // Same enum mapping as GetCategoryList, but keyed on ESelectedMode rather than
            // ModeBeingEdited, so ESelectedMode must be set.
            if (ESelectedMode.ModeType == Globals.LightIn)
                foreach (string value in Enum.GetNames(typeof(CharacterCats)))
                {
                    Category tempCategory = new Category();
                    tempCategory.CatName = value;
                    EnumValues.Add(tempCategory);
                }
            if (ESelectedMode.ModeType == Globals.Lm)
                foreach (string value in Enum.GetNames(typeof(VehicleCats)))
                {
                    Category tempCategory = new Category();
                    tempCategory.CatName = value;
                    EnumValues.Add(tempCategory);
                }
            if (ESelectedMode.ModeType == Globals.ByeIn)
                foreach (string value in Enum.GetNames(typeof(InterfaceCats)))
                {
                    Category tempCategory = new Category();
                    tempCategory.CatName = value;
                    EnumValues.Add(tempCategory);
                }
            if (ESelectedMode.ModeType == Globals.ModeDes)
                foreach (string value in Enum.GetNames(typeof(MiscCats)))
                {
                    Category tempCategory = new Category();
                    tempCategory.CatName = value;
                    EnumValues.Add(tempCategory);
                }

            #endregion //Import Selected Modes Availible Catagory Enumerable Options

            return EnumValues;
        }

        public void LoadModeTypes(IEnumerable<ModeModel> eModeTypes) // call after XML Parse
        {
            // Same replace-and-notify pattern for ModeTypes.
            ModeTypes = new ObservableCollection<ModeModel>(eModeTypes);
            OnPropertyChanged(nameof(ModeTypes));
        }

        /// <summary>
        /// Gets the list of mode types.
        /// </summary>
        /// <returns>One mode model for each mode type.</returns>
        public List<ModeModel> GetModeTypesList()
        {
            // Add a mode model for each name of the mode types enum
            List<ModeModel> EnumValues = new List<ModeModel>();
            #region Import Mode Types
            // One ModeModel per name in daModeTypes, with only ModeType filled in; each call
            // builds a new list with new objects.
            foreach (string value in Enum.GetNames(typeof(daModeTypes)))
            {
                ModeModel tempModeType = new ModeModel();
                tempModeType.ModeType = value;
                EnumValues.Add(tempModeType);
            }
            #endregion //Import Mode Types

            return EnumValues;
        }

        /// <summary>
        /// Load all installed plugins found in the plugins folder into the list "InstalledPlugins". Call after defaults are loaded from XML.
        /// </summary>
        public void GetPluginData()
        {
            // installed is reset for each record below, so its value never carries over from a
            // previous element.
            bool installed;
            
            // Will call File Not Found exception and not just return empty list.
            IEnumerable<string> filePaths = Directory.EnumerateFiles(Globals.PluginsDirectory, Resourses.XmlFormatPattern, SearchOption.AllDirectories);

            // Enumeration is lazy and runs outside the per-file try, so a missing or unreadable
            // plugins folder raises to the caller instead of being reported; the search covers
            // every subfolder, so each XML file in any plugin or mode folder is read.
            foreach (string OpenFilePath in filePaths)
            {
                try
                {
                    // Reads XMLFile setting the found values to their respective variables.
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // Whitespace and comment nodes are skipped so Read stops only on content
                    // nodes, and CloseInput makes closing the reader release the file.
                    settings.IgnoreWhitespace = true;
                    settings.IgnoreComments = true;
                    settings.CloseInput = true;

                    XmlReader reader = XmlReader.Create(OpenFilePath, settings);
                 
                    while (reader.Read())
                    {
                        // A start element at any depth counts; it is taken as a record only if it
                        // carries the plugin attribute.
                        if (reader.IsStartElement())
                        {
                            if (reader.MoveToAttribute(Resourses.PluginAttr))
                            {
                                // Missing attributes come back as null and are passed on to
                                // GPDetail as null.
                                string GPName = reader.GetAttribute(Resourses.PluginAttr);
                                // The stored path is made absolute by joining it to
                                // Globals.PluginsDirectory, so a stored Foo\x becomes
                                // PluginsDirectory\Foo\x; the icon and sound keys stay as stored.
                                string EXPath = Path.Combine(Globals.PluginsDirectory, reader.GetAttribute(Resourses.EXPath));
                                string GPIconPath = reader.GetAttribute(Resourses.PosIconPath);
                                string GPDesc = reader.GetAttribute(Resourses.PluginDescr);
                                string EXPrimaryMp3Key = reader.GetAttribute(Resourses.TheEXPkey);
                                string EXOppositeMp3Key = reader.GetAttribute(Resourses.TheEXOkey);
                                string EXMinSpeed = reader.GetAttribute(Resourses.ExMinSpeed);
                                string EXMaxSpeed = reader.GetAttribute(Resourses.ExMaxSpeed);
                                string EXMinVOL = reader.GetAttribute(Resourses.ExMinVOL);
                                string EXMaxVOL = reader.GetAttribute(Resourses.ExMaxVOL);
                                string EXMidVOL = reader.GetAttribute(Resourses.ExMidVOL);
                                string EXMinPAN = reader.GetAttribute(Resourses.ExMinPAN);
                                string EXMaxPAN = reader.GetAttribute(Resourses.ExMaxPAN);
                                string EXMidPAN = reader.GetAttribute(Resourses.ExMidPAN);
                                string EXMinCrush = reader.GetAttribute(Resourses.ExMinCrush);
                                string EXMaxCrush = reader.GetAttribute(Resourses.ExMaxCrush);

                                // Comparing strings will always be faster than casting.
                                installed = false;
                                // The installed flag is compared as text against
                                // Globals.ActiveInstalled, so its casing and spelling must match
                                // exactly. Only records that match are added; a record without
                                // the flag is not installed.
                                if (string.Equals(reader.GetAttribute(Resourses.pINstalled), Globals.ActiveInstalled))
                                {
                                    // InstalledPlugins is appended to and not cleared here, so a
                                    // second call of GetPluginData adds each installed record
                                    // again.
                                    installed = true;
                                    InstalledPlugins.Add(new GPDetail(GPName, EXPath, GPIconPath, GPDesc, 
                                        EXPrimaryMp3Key, installed, EXOppositeMp3Key, EXMinSpeed, EXMaxSpeed, EXMinVOL, EXMaxVOL, EXMidVOL,
                                        EXMinPAN, EXMaxPAN, EXMidPAN, EXMinCrush, EXMaxCrush));
                                }
                            } // end if attributeExists
                        } // end if IsStartElement
                    }// end while Read
                    
                    reader.Close();
                    reader.Dispose();
                }
                catch (IOException e)
                {
                    // A read failure in one file is reported and the scan moves on to the next
                    // file, keeping any records already added from it.
                    Globals.Errors.IOError(e.Message, OpenFilePath);
                }
                catch (UnauthorizedAccessException e)
                {
                    Globals.Errors.AccessError(e.Message, OpenFilePath);
                }
            }
        }

        // Like GetPluginData, but adds every plugin found to the installed plugin details list, installed or not.
        public void GetPluginDataForCopyTo()
        {
            // The file list is built in full before the loop, so a missing plugins folder throws
            // here, outside the per-file try.
            List<string> filePaths = new List<string>(Directory.EnumerateFiles(Globals.PluginsDirectory, Resourses.XmlFormatPattern, SearchOption.AllDirectories));

            foreach (string OpenFilePath in filePaths)
            {
                try
                {
                    // Reads XMLFile setting the found values to their respective variables.
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.IgnoreWhitespace = true;
                    settings.IgnoreComments = true;
                    settings.CloseInput = true;

                    XmlReader reader = XmlReader.Create(OpenFilePath, settings);

                    while (reader.Read())
                    {
                        if (reader.IsStartElement())
                        {
                            if (reader.MoveToAttribute(Resourses.PluginAttr))
                            {
                                string GPName = reader.GetAttribute(Resourses.PluginAttr);
                                string EXPath = Path.Combine(Globals.PluginsDirectory, reader.GetAttribute(Resourses.EXPath));
                                string GPIconPath = reader.GetAttribute(Resourses.PosIconPath);
                                string GPDesc = reader.GetAttribute(Resourses.PluginDescr);
                                // Convert.ToBoolean maps a missing attribute (null) to false and
                                // accepts true or false in any casing, unlike the exact text match
                                // in GetPluginData; any other text throws a FormatException, which
                                // the IOException handler below does not catch.
                                bool EXINstalled = Convert.ToBoolean(reader.GetAttribute(Resourses.pINstalled));
                                string EXPrimaryMp3Key = reader.GetAttribute(Resourses.TheEXPkey);
                                string EXOppositeMp3Key = reader.GetAttribute(Resourses.TheEXOkey);
                                string EXMinSpeed = reader.GetAttribute(Resourses.ExMinSpeed);
                                string EXMaxSpeed = reader.GetAttribute(Resourses.ExMaxSpeed);
                                string EXMinVOL = reader.GetAttribute(Resourses.ExMinVOL);
                                string EXMaxVOL = reader.GetAttribute(Resourses.ExMaxVOL);
                                string EXMidVOL = reader.GetAttribute(Resourses.ExMidVOL);
                                string EXMinPAN = reader.GetAttribute(Resourses.ExMinPAN);
                                string EXMaxPAN = reader.GetAttribute(Resourses.ExMaxPAN);
                                string EXMidPAN = reader.GetAttribute(Resourses.ExMidPAN);
                                string EXMinCrush = reader.GetAttribute(Resourses.ExMinCrush);
                                string EXMaxCrush = reader.GetAttribute(Resourses.ExMaxCrush);

                                // Each record is added with its own installed flag, so installed
                                // and uninstalled plugins both end up in InstalledPlugins, next to
                                // whatever it already holds.
                                InstalledPlugins.Add(new GPDetail(GPName, EXPath, GPIconPath, GPDesc, 
                                    EXPrimaryMp3Key, EXINstalled, EXOppositeMp3Key, EXMinSpeed, EXMaxSpeed, EXMinVOL, EXMaxVOL, EXMidVOL,
                                    EXMinPAN, EXMaxPAN, EXMidPAN, EXMinCrush, EXMaxCrush));
                            } // end if attributeExists
                        } // end if IsStartElement
                    }// end while Read

                    reader.Close();
                    reader.Dispose();
                }
                catch (IOException e)
                {
                    // Only IOException is handled here; unlike GetPluginData, access errors are
                    // not caught.
                    Globals.Errors.IOError(e.Message, OpenFilePath);
                }
            }
        }


        public void UpdatePluginDataForChangeTo()
        {
            // The folder is the edited plugin's folder under Globals.PluginsDirectory, the same
            // path GetModes builds from its argument.
            string modesDir = Path.Combine(Globals.PluginsDirectory, ModeBeingEdited.GPName);

            // Building the list enumerates all XML files under that folder at once, so a missing
            // folder throws here.
            List<string> filePaths = new List<string>(Directory.EnumerateFiles(modesDir, Resourses.XmlFormatPattern, SearchOption.AllDirectories));
            string GPName = string.Empty;

            foreach (var file in filePaths)
            {
            }
        }

        #region Actual XML Editing
        /// <summary>
        /// Reads the XML files of the given plugin folder and adds the found modes to "Modes".
        /// </summary>
        public void GetModes(string daGPFolderName) // a parameter is used for when changing the mod from the combo box
        {
            // The list holds the modes of one plugin, each once.
            Modes.Clear();
            // Will call File Not Found exception and not just return empty list.
            string modesDir = Path.Combine(Globals.PluginsDirectory, daGPFolderName);
            // Modes is cleared before this lookup, so if the folder is missing the exception
            // leaves Modes empty.
            IEnumerable<string> filePaths = Directory.EnumerateFiles(modesDir, Resourses.XmlFormatPattern, SearchOption.AllDirectories);

            foreach (string OpenFilePath in filePaths)
            {
                try
                {
                    // Reads XMLFile setting the found values to their respective variables.
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.IgnoreWhitespace = true;
                    settings.IgnoreComments = true;
                    settings.CloseInput = true;

                    XmlReader reader = XmlReader.Create(OpenFilePath, settings);

                    while (reader.Read())
                    {
                        if (reader.IsStartElement())
                        {
                            // Each element carrying the plugin attribute becomes one GPDetail in
                            // Modes, whether or not it is marked installed.
                            if (reader.MoveToAttribute(Resourses.PluginAttr))
                            {
                                string GPName = reader.GetAttribute(Resourses.PluginAttr);
                                string EXPath = Path.Combine(Globals.PluginsDirectory, reader.GetAttribute(Resourses.EXPath));
                                string GPIconPath = reader.GetAttribute(Resourses.PosIconPath);
                                string GPDesc = reader.GetAttribute(Resourses.PluginDescr);
                                string EXPrimaryMp3Key = reader.GetAttribute(Resourses.TheEXPkey);
                                string EXOppositeMp3Key = reader.GetAttribute(Resourses.TheEXOkey);
                                string EXMinSpeed = reader.GetAttribute(Resourses.ExMinSpeed);
                                string EXMaxSpeed = reader.GetAttribute(Resourses.ExMaxSpeed);
                                string EXMinVOL = reader.GetAttribute(Resourses.ExMinVOL);
                                string EXMaxVOL = reader.GetAttribute(Resourses.ExMaxVOL);
                                string EXMidVOL = reader.GetAttribute(Resourses.ExMidVOL);
                                string EXMinPAN = reader.GetAttribute(Resourses.ExMinPAN);
                                string EXMaxPAN = reader.GetAttribute(Resourses.ExMaxPAN);
                                string EXMidPAN = reader.GetAttribute(Resourses.ExMidPAN);
                                string EXMinCrush = reader.GetAttribute(Resourses.ExMinCrush);
                                string EXMaxCrush = reader.GetAttribute(Resourses.ExMaxCrush);
                                // Same Convert.ToBoolean rules as in GetPluginDataForCopyTo: null
                                // gives false, and other non-boolean text throws a FormatException
                                // that is not caught here.
                                bool EXINstalled = Convert.ToBoolean(reader.GetAttribute(Resourses.pINstalled));

                                Modes.Add(new GPDetail(GPName, EXPath, GPIconPath, GPDesc, 
                                    EXPrimaryMp3Key, EXINstalled, EXOppositeMp3Key, EXMinSpeed, EXMaxSpeed, EXMinVOL, EXMaxVOL, EXMidVOL,
                                    EXMinPAN, EXMaxPAN, EXMidPAN, EXMinCrush, EXMaxCrush));
                                

                            } // end if attributeExists
                        } // end if IsStartElement
                    }// end while Read

                    reader.Close();
                    reader.Dispose();
                }
                catch (IOException e)
                {
                    // A failure in one file is reported and the remaining files are still read.
                    Globals.Errors.IOError(e.Message, OpenFilePath);
                }
                catch (UnauthorizedAccessException e)
                {
                    Globals.Errors.AccessError(e.Message, OpenFilePath);
                }
            }
        }
        #endregion //Actual XML Editing

        #region Searching
        /// <summary>
        /// Applies the text search to the command view and switches the panels to the command list;
        /// with empty SearchText nothing changes, and any filter already set stays in place.
        /// </summary>
        private void ApplySearchFilter()
        {
            // There is nothing to filter when the view has no commands behind it. IsEmpty would
            // also hold when the current filter hides them all.
            if (!CmdView.SourceCollection.Cast<object>().Any()) return;

            if(!String.IsNullOrEmpty(SearchText))
            {
                // Setting Filter on the collection view runs SearchFilter over each item and
                // refreshes what the bound list shows.
                CmdView.Filter = SearchFilter;
                // The category view and the sim-command panel are hidden, while the filtered
                // command list, the command panel and the filter reset control are shown.
                ShowCategoryView = false;
                ShowCmdList = true;
                ShowSimCmdStuff = false;
                ShowCmdStuff = true;
                ShowFilterReset = true;
            }
        }
        #endregion //Searching
    }
}
