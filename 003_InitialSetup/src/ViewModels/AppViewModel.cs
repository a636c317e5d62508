/*
 * The window-level view model for the navigation shell exposes the current page, the window
 * instance, the window state and the focus flag as notifying properties, plus a minimize command
 * that changes the state rather than the window itself.
 */
using InitialSetup.Properties;
using SimpleWPF.Input;
using SimpleWPF.Navigation;
using SimpleWPF.ViewModels;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace InitialSetup.ViewModels
{
    public class AppViewModel : NavigationViewModelBase, INavigationProvider
    {
        private NavigationViewModelBase current;
        public NavigationViewModelBase Current
        {
            get { return current; }
            set { OnPropertyChanged(ref current, value); }
        }

        private INavigationWindow _window;
        /// <summary>
        /// Gets or sets the current window instance.
        /// </summary>
        public INavigationWindow Window
        {
            get { return _window; }
            set { OnPropertyChanged(ref _window, value); }
        }

        /// <summary>
        /// Hides the auto-property's backing field for the command from the debugger's variable
        /// views.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICommand MinimizeWindowCommand { get; private set; }

        private WindowState curState;

        /// <summary>
        /// Represents the current window state
        /// </summary>
        public WindowState CurWindowState
        {
            get { return curState; }
            set { OnPropertyChanged(ref curState, value); }
        }

        private bool winHasFocus;

        public bool WinHasFocus
        {
            get { return winHasFocus; }
            set { OnPropertyChanged(ref winHasFocus, value); }
        }

        public AppViewModel()
        {
            CurWindowState = WindowState.Normal;
            MinimizeWindowCommand = new RelayCommand(Minimize);
        }

        /// <summary>
        /// The window only minimizes if something binds to CurWindowState, because this method
        /// touches no window object.
        /// </summary>
        private void Minimize()
        {
            CurWindowState = WindowState.Minimized;
        }
    }
}
