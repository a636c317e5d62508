/*
 * Wraps WPF file dialogs and SimpleWPF's DialogService behind IDialogService. Each file method
 * builds a fresh dialog, shows it modally and returns the chosen full path. It returns null when
 * the user cancels or closes the dialog. No file is opened or written here. OpenDialog creates a
 * new DialogWindow on every call and returns whatever result the view model yields.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using SimpleWPF.Dialog;

namespace PluginManager.Services
{
    public partial class WindowDialogService : IDialogService
    {
        /// <summary>
        /// A new window per call, so dialogs never share window state.
        /// </summary>
        public T OpenDialog<T>(DialogViewModelBase<T> viewModel)
        {
            return new DialogService(new DialogWindow()).OpenDialog(viewModel);
        }

        public string BrowseKeyboardFileDialog() 
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Title = "Select Keyboard Binds file"
            };

            // ShowDialog returns a nullable bool. GetValueOrDefault turns null into false, which
            // is treated the same as a cancel.
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                return dlg.FileName;
            }
            else return null;
        }

        public string ExportDialog(string filename)
        {
            // With DefaultExt .dat, a name typed without an extension gets .dat added. The
            // filename argument only pre-fills the name box.
            SaveFileDialog dlg = new SaveFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),               
                FileName = filename,
                Title = "Save plugin as",
                DefaultExt = ".dat",
                Filter = "Dat Files|*.dat",
            };

            if (dlg.ShowDialog().GetValueOrDefault())
            {
                return dlg.FileName;
            }
            else return null;
        } 
        
        public string SaveKeyboardFileDialog()
        {
            // No filter or default extension is set, so the returned path is exactly what the user
            // typed.
            SaveFileDialog dlg = new SaveFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Title = "Save Keyboard Binds as" 
            };

            if (dlg.ShowDialog().GetValueOrDefault())
            {
                return dlg.FileName;
            }
            else return null;
        }

        public string ImportDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Title = "Select plugin to import",
                DefaultExt = ".dat",
                Filter = "Dat Files|*.dat",
            };
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                return dlg.FileName;
            }
            else return null;
        }

        public string LoadAppDialog(string filter)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Title = "Select App path",
                DefaultExt = ".exe",
                Filter = "exe file List|*.exe",
            };
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                return dlg.FileName;
            }
            else return null;
        }

        public string LoadImageDialog(string filter)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),
                Title = "Select Image",
                Filter = "jpg files (*.jpg)|*.jpg|png files (*.png)|*.png|All files (*.*)|*.*"
            };
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                return dlg.FileName;
            }
            else return null;
        }

        public string LoadMp3Dialog(string filter)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                InitialDirectory = NonStaticData.AppData.DefAppPath,
                Title = "Select mp3",
                DefaultExt = ".mp3",
                Filter = "mp3 Files|*.mp3",
            };
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                return dlg.FileName;
            }
            else return null;
        }
    }
}
