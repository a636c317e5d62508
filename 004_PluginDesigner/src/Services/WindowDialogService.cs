using System;
using System.Windows;
using SimpleWPF.Dialog;
using Microsoft.Win32;

namespace PluginDesigner.Services
{
    public class WindowDialogService:IDialogService
    {
        /// <summary>
        /// Never opens a window; it always returns default(T).
        /// </summary>
        public T OpenDialog<T>(DialogViewModelBase<T> viewModel)
        {
            return default(T);
        }
        //Dialog to save the plugin
        public string ExportDialog(string filename)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dialog.FileName = filename;
            dialog.Title = Res.Strings.ExportTitle();
            // Off, so choosing an existing file is returned without a prompt and the caller must
            // handle overwriting.
            dialog.OverwritePrompt = false;
            // Uses the filter text as the default extension.
            dialog.DefaultExt = Res.Strings.PluginFilter();
            dialog.Filter = Res.Strings.PluginFilter();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                return dialog.FileName;
            }
            else
                return null;
        }
        public string ImportDialog()//open dialog for import
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dialog.Title = Res.Strings.ImportTitle();
            dialog.DefaultExt = Res.Strings.ImportDefaultExt();
            dialog.Filter = Res.Strings.PluginFilter();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                return dialog.FileName;
            }
            else
                return null;
        }

        //Function to load the application so that user can customise the eCommands
        public string LoadAppDialog()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Res.Strings.AppInitialDirectory();
            dialog.Title = Res.Strings.AppTitle();
            dialog.DefaultExt = Res.Strings.AppDefaultExt();
            // Returns the shortcut's own path, not the file it points to.
            dialog.DereferenceLinks = false;//To not get the target filepath of a shortcut 
            dialog.Multiselect = false;
            dialog.Filter = Res.Strings.AppFilter();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                return dialog.FileName;
            }
            else
                return null;
        }

        //opens dialog to load existing gpicon
        public string LoadImageDialog()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            dialog.Title = Res.Strings.ImageTitle();
            dialog.Multiselect = false;
            dialog.Filter = Res.Strings.ImageFilter();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                return dialog.FileName;
            }
            else
                return null;
        }


        public string LoadMp3Dialog()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Globals.SoundsFolder;
            dialog.Title = Res.Strings.Mp3Title();
            dialog.DefaultExt = Res.Strings.Mp3DefaultExt();
            dialog.Multiselect = false;
            dialog.Filter = Res.Strings.Mp3Filter();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                return dialog.FileName;
            }
            else
                return null;
        }
    }
}
