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

            // The commands are read from the active mode's own file: <plugins>\<plugin>\<mode type>\<mode>.xml.
            ECommands = new List<ECommand>();
            var modeFile = Path.Combine(Constants.InstalledPluginsPath, PluginInfo.GPName, PluginInfo.ModeType, PluginInfo.ModeName + ".xml");
            if (File.Exists(modeFile))
            {
                data.LoadDaXML(modeFile);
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
