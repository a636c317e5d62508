/*
 * Root view model, passed to SimpleCore at startup, that acts as the navigation provider. It holds
 * the current page view model and the window, plus flags for main-content visibility and window
 * state. Every setter passes its backing field to OnPropertyChanged, so bindings see each change.
 */
using System.Windows;
using System.Windows.Input;
using SimpleWPF.Core;
using SimpleWPF.ViewModels;
using SimpleWPF.Navigation;
using SimpleWPF.Input;

namespace DalteviaUpdater.ViewModels
{
    public class AppViewModel : NavigationViewModelBase, INavigationProvider
    {
        #region private fields

        private NavigationViewModelBase current;
        private INavigationWindow window;

        #endregion

        #region INavigationProvider properties

        public NavigationViewModelBase Current
        {
            get { return current; }
            set { OnPropertyChanged(ref current, value); }
        }

        public INavigationWindow Window
        {
            get { return window; }
            set { OnPropertyChanged(ref window, value); }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets the MinimizeWindow command
        /// </summary>
        public ICommand MinimizeWindowCommand { get; private set; }

        /// <summary>
        /// Gets the HideWindow command
        /// </summary>
        public ICommand HideMainWindowCommand { get; private set; }
        #endregion

        private bool _showMainContent;

        // Public property to track main content visibility
        public bool ShowMainContent
        {
            get => _showMainContent;
            set => OnPropertyChanged(ref _showMainContent, value);
        }

        /// <summary>
        /// Wraps MinimizeWindow in a RelayCommand so that a view can invoke it through binding.
        /// </summary>
        public AppViewModel()
        {
            // Initialize the command
            MinimizeWindowCommand = new RelayCommand(MinimizeWindow);
        }
        // Private field for window state
        private WindowState _curWindowState;

        // Public propery to bind
        public WindowState CurWindowState
        {
            get => _curWindowState;
            set => OnPropertyChanged(ref _curWindowState, value);
        }

        // Minimizes Window
        private void MinimizeWindow()
        {
            // This does not touch a window directly. The change takes effect only through whatever
            // binds to CurWindowState.
            CurWindowState = WindowState.Minimized;
        }

    }
}
