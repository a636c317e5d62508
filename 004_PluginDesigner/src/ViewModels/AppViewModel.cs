/*
 * View model for the application shell: Current holds the active page view model and Window the
 * hosting window, and every setter here stores its value through the base class's
 * OnPropertyChanged helper so bound views see the change.
 */
using SimpleWPF.Input;
using SimpleWPF.Navigation;
using SimpleWPF.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace PluginDesigner.ViewModels
{
    public class AppViewModel : NavigationViewModelBase, INavigationProvider
    {
        private NavigationViewModelBase _current;
        private INavigationWindow _window;
        private WindowState _CurWindowState;

        public NavigationViewModelBase Current
        {
            get
            { return _current; }
            set
            { OnPropertyChanged(ref _current, value); }
        }

        public INavigationWindow Window
        {
            get
            { return _window; }
            set
            { OnPropertyChanged(ref _window, value); }
        }

        public AppViewModel()
        {
            // The command only runs MinimizeWindow, which changes CurWindowState and never touches
            // the window directly, so minimizing depends on something observing that property.
            MinimizeWindowCommand = new RelayCommand(MinimizeWindow);
        }

        public ICommand MinimizeWindowCommand { get; private set; }
        private void MinimizeWindow()
        {
            CurWindowState = WindowState.Minimized;
        }
        public WindowState CurWindowState
        {
            get
            { return _CurWindowState; }
            set
            { OnPropertyChanged(ref _CurWindowState, value); }
        }
    }
}
