/*
 * Holds the app shell's state (the screen in Current, the navigation window, a main-content flag
 * and the window state) as properties whose setters pass their backing field by reference to the
 * base class's OnPropertyChanged. The constructor builds the minimize command, which only changes
 * CurWindowState.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using SimpleWPF.Input;
using SimpleWPF.Navigation;
using SimpleWPF.ViewModels;

namespace PluginManager.ViewModels
{
    public class AppViewModel : NavigationViewModelBase, INavigationProvider
    {
        #region Fields

        /// <summary>
        /// Backing field for Current; despite its name, it holds whichever screen is current, not
        /// only popups.
        /// </summary>
        private NavigationViewModelBase popupScreen;
        private INavigationWindow window;

        #region Properties

        public NavigationViewModelBase Current
        {
            get => popupScreen;
            set => OnPropertyChanged(ref popupScreen, value);
        }

        public INavigationWindow Window
        {
            get => window;
            set => OnPropertyChanged(ref window, value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICommand MinimizeWindowCommand { get; private set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICommand HideMainWindowCommand { get; private set; }
        private bool _showMainContent;

        public bool ShowMainContent
        {
            get => _showMainContent;
            set => OnPropertyChanged(ref _showMainContent, value);
        }
        private WindowState _curWindowState;
        public WindowState CurWindowState
        {
            get { return _curWindowState; }
            set { OnPropertyChanged(ref _curWindowState, value); }
        }

        #endregion Properties

        #endregion Fields

        public AppViewModel()
        {
            MinimizeWindowCommand = new RelayCommand(MinimizeWindow);
        }

        #region Methods

        #region Private Methods

        private void MinimizeWindow()
        {
            // No window is touched here; a view bound to CurWindowState has to apply the Minimized
            // value for the window to shrink.
            CurWindowState = WindowState.Minimized;
        }

        #endregion Private Methods

        #endregion Methods
    }
}
