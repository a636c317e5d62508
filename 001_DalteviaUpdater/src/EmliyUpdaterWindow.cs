/*
 * Navigation window that the user can drag with the left mouse button and that stops some keys
 * before they reach its content. On load it restores its position from an AppPosition instance
 * created along with the window.
 */
using DalteviaUpdater.Helpers;
using System;
using System.Windows;
using System.Windows.Input;
using SimpleWPF.Navigation;

namespace DalteviaUpdater
{
    /// <summary>
    /// Interaction logic for DalteviaUpdaterWindow.xaml
    /// </summary>
    public partial class EmliyUpdaterWindow : NavigationWindow
    {
        private AppPosition appPos = new AppPosition();

        public EmliyUpdaterWindow()
        {
            InitializeComponent();
            Activate();
            Focus();
        }
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.LeftButton.Equals(MouseButtonState.Pressed))
            {
                DragMove();
            }

        }

        
        private void NavigationWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marking the event handled stops it here. The Alt test is an exact match, so Alt held
            // together with Ctrl or Shift is not caught by it.
            if (Keyboard.Modifiers == ModifierKeys.Alt || e.Key == Key.Escape || e.SystemKey == Key.Escape)
            {
                e.Handled = true;
            }
        }

        private void NavigationWindow_Loaded(object sender, RoutedEventArgs e)
        {

            // If the monitor count differs from the stored one, the saved coordinates are not
            // reused and the window is centered instead. Otherwise the saved top and left are
            // applied, with left shifted right by 280.
            if (System.Windows.Forms.Screen.AllScreens.Length != appPos.LastMonitorCount)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                Top = appPos.WindowTop;
                Left = appPos.WindowLeft + 280;
            }

            if (System.Windows.Forms.Screen.AllScreens.Length == 1)
            {
                appPos.MoveIntoView();
            }
        }
    }
}
