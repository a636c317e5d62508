using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using QuestPDF.Fluent;
using TorvoTra.Models;
using TorvoTra.Services;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;

namespace TorvoTra.ViewModels
{
    /// <summary>
    /// The info panel: the active plugin and mode, the commands of the mode with their notes, and
    /// the command list written as a PDF.
    /// </summary>
    public class InfoViewModel : NavigationViewModelBase
    {
        public GPDetail PluginInfo { get; private set; }

        public List<ECommand> ECommands { get; private set; }

        private ECommand _ESelectedCommand;
        public ECommand ESelectedCommand
        {
            get => _ESelectedCommand;
            set => OnPropertyChanged(ref _ESelectedCommand, value);
        }

        public ICommand BackCommand { get; private set; }
        public ICommand ExportPDFCommand { get; private set; }

        public DataService data = new DataService();

        public InfoViewModel()
        {
            data.LoadDaXML(Constants.GetModelsDataPath());
            PluginInfo = data.GetGPDetails().ElementAt(0);

            // The commands are read from the mode file the plugin loaded last.
            ECommands = new List<ECommand>();
            if (File.Exists(Constants.CmdEng.LastActiveMode))
            {
                data.LoadDaXML(Constants.CmdEng.LastActiveMode);
                ECommands = data.GetECommands();
            }

            BackCommand = new RelayCommand(() => Navigate(new DalteviaViewModel()));
            ExportPDFCommand = new RelayCommand(ExportPDF);
        }

        private void ExportPDF()
        {
            var pdfPath = new WindowDialogService().PDFSavePathDialog(PluginInfo.GPName + " " + PluginInfo.ModeName + ".pdf");
            if (pdfPath != null)
            {
                new PDFService(PluginInfo, ECommands).GeneratePdf(pdfPath);
            }
        }
    }
}
