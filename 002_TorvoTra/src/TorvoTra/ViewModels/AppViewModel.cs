/*
 * Holds the application shell's window-level state as bindable properties: the current navigation
 * view model, the hosting navigation window, and the window's state, style, position and sizes. It
 * also tracks whether the maximize or restore caption button is shown. Each setter passes its
 * backing field by ref to OnPropertyChanged, so bindings are notified when the value changes. The
 * private maximize and restore methods change the window state together with the two button flags.
 */
using System.Windows;
using System.Windows.Input;

using SimpleWPF.Navigation;
using SimpleWPF.ViewModels;
using SimpleWPF.Input;

namespace TorvoTra.ViewModels
{

    public class AppViewModel : NavigationViewModelBase,
        INavigationProvider
    {

        private NavigationViewModelBase
            _Current;
        /// <summary>
        /// The view model hosted inside the shell; assigning a new one raises a change notification
        /// for anything bound to it.
        /// </summary>
        public NavigationViewModelBase Current
        {
            get { return _Current; }
            set => OnPropertyChanged(ref _Current, value);
        }

        private INavigationWindow _Window;

        public INavigationWindow Window
        {
            get => _Window;
            set => OnPropertyChanged(ref _Window, value);
        }
        /// <summary>
        /// Assigned once in the constructor to a RelayCommand that runs MinimizeWindow; the private
        /// setter keeps other code from replacing it.
        /// </summary>
        public ICommand MinimizeWindowCommand { get; private set; }

        private WindowState _CurWindowState;
        public WindowState CurWindowState
        {
            get => _CurWindowState;
            set => OnPropertyChanged(ref _CurWindowState, value);
        }


        private WindowStyle _CurWindowStyle;
        public WindowStyle CurWindowStyle
        {
            get => _CurWindowStyle;
            set => OnPropertyChanged(ref _CurWindowStyle, value);
        }

        private double _CurTopPoint;
        public double CurTopPoint
        {
            get => _CurTopPoint;
            set => OnPropertyChanged(ref _CurTopPoint, value);
        }
        private double _CurLeftPoint;
        public double CurLeftPoint
        {
            get => _CurLeftPoint;
            set => OnPropertyChanged(ref _CurLeftPoint, value);
        }
         private double _CurWorkingHeight;
        public double CurWorkingHeight
        {
            get => _CurWorkingHeight;
            set => OnPropertyChanged(ref _CurWorkingHeight, value);
        }
        private double _CurWorkingWidth;
        public double CurWorkingWidth
        {
            get => _CurWorkingWidth;
            set => OnPropertyChanged(ref _CurWorkingWidth, value);
        }

        double _ActiveHeight;
        public double ActiveHeight
        {
            get => _ActiveHeight;
            set => OnPropertyChanged(ref _ActiveHeight, value);
        }
        double _ActiveWidth;
        public double ActiveWidth
        {
            get => _ActiveWidth;
            set => OnPropertyChanged(ref _ActiveWidth, value);
        }

        
        /// <summary>
        /// The constructor, MaximizeWindow and RestoreWindow set these two flags as a pair, always
        /// to opposite values.
        /// </summary>
        bool _ShowRestoreBtn;
        public bool ShowRestoreBtn
        {
            get => _ShowRestoreBtn;
            set => OnPropertyChanged(ref _ShowRestoreBtn, value);
        }
        bool _ShowMaximizeBtn;
        public bool ShowMaximizeBtn
        {
            get => _ShowMaximizeBtn;
            set => OnPropertyChanged(ref _ShowMaximizeBtn, value);
        }

        public AppViewModel()
        {
            // Starts in Normal state with the maximize button shown and the restore button hidden.
            CurWindowState = WindowState.Normal;
            ShowRestoreBtn = false;
            ShowMaximizeBtn = true;

            MinimizeWindowCommand = new RelayCommand(MinimizeWindow);
        }
        void MaximizeWindow()
        {

            CurWindowState = WindowState.Maximized;
            ShowRestoreBtn = true;
            ShowMaximizeBtn = false;
        }
        /// <summary>
        /// Only changes the window state and leaves both button flags as they were.
        /// </summary>
        void MinimizeWindow()
        {

            CurWindowState = WindowState.Minimized;
        }
        /// <summary>
        /// Returns to Normal and resets the working size to 1020 wide by 600 high, leaving the
        /// position properties unchanged, then sets the button flags back to the constructor's
        /// starting pair.
        /// </summary>
        void RestoreWindow()
        {

            CurWindowState = WindowState.Normal;

            CurWorkingHeight = 600;
            CurWorkingWidth = 1020;

            ShowRestoreBtn = false;
            ShowMaximizeBtn = true;
        }
    }
}
