/*
 * A view model that lists the installed game plugins sorted by GPName and loads the chosen one.
 * Loading starts either from setting ESelectedGamePlugin or from LoadPluginCommand. Both paths
 * save the plugin as the new mode XML, reload the settings file and key bindings, and then
 * navigate to DalteviaViewModel.
 */
using TorvoTra.ECORE;
using TorvoTra.Models;
using TorvoTra.Services;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Data;

namespace TorvoTra.ViewModels
{
    public class LoadPluginViewModel: NavigationViewModelBase
    {
        #region "==========[ Properties ]=========="
        /// <summary>
        /// The setter raises no change notification, and the view's list is GPList, built from its
        /// own call to GetInstalledGPDetails.
        /// </summary>
        private ObservableCollection<GPDetail> _InstalledPlugins;
        public ObservableCollection<GPDetail> InstalledPlugins
        {
            get => _InstalledPlugins;
            set => _InstalledPlugins = value;
        }

        public IAsyncCommand LoadPluginCommand { get; private set; }

        private ICollectionView _GPList;
        public ICollectionView GPList
        {
            get { return _GPList; }
            set { OnPropertyChanged(ref _GPList, value, nameof(GPList)); }
        }

        private GPDetail _ESelectedGamePlugin;
        public GPDetail ESelectedGamePlugin
        {
            get { return _ESelectedGamePlugin; }
            set 
            {
                OnPropertyChanged(ref _ESelectedGamePlugin, value, nameof(ESelectedGamePlugin));

                // The load is started without awaiting; setting the selection to null does
                // nothing.
                if (ESelectedGamePlugin != null)
                {
                    LoadPlugInAsync();
                }
            }
        }
        #endregion

        public DataService data = new DataService();

        public LoadPluginViewModel()
        {
            InstalledPlugins = new ObservableCollection<GPDetail>();

            foreach (GPDetail plugin in Setup.GetInstalledGPDetails())
            {
                InstalledPlugins.Add(plugin);
            }

            GPList = CollectionViewSource.GetDefaultView(Setup.GetInstalledGPDetails());

            OnPropertyChanged(nameof(GPList));

            // Sorting by the GPName property, ascending, applies to the default view of that
            // collection.
            GPList.SortDescriptions.Add(new SortDescription("GPName", ListSortDirection.Ascending));

            OnPropertyChanged(nameof(GPList));
            LoadPluginCommand = new AsyncCommand(LoadPluginAsync);
        }

        private async Task LoadPluginAsync(object parameter)
        {
            await LoadPlugInAsync();
        }

        private async Task LoadPlugInAsync()
        {
            // The save runs before LoadSettingsFile and LoadKeyBinding, so the reload reads the
            // mode just written.
            data.SaveNewModeXml(ESelectedGamePlugin, Constants.GetModelsDataPath());
            await Task.Delay(50);
            Setup.LoadSettingsFile();
            Setup.LoadKeyBinding();
            Navigate(new DalteviaViewModel());
        }
    }
}
