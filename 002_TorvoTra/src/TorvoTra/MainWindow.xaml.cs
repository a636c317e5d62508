/*
 * Keeps the main window's placement across runs through an AppPosition object. On load it restores
 * the saved top-left corner only when the monitor count matches the saved one, and otherwise
 * centres the window. On closing it stores size, position and monitor count and saves them.
 * Left-button drags move the window, Alt chords and Escape are swallowed, and closing ends the
 * session unless AppSession.OddActive is set.
 */
using TorvoTra.Common;
using TorvoTra.Helpers;
using SimpleWPF.Navigation;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SWF = System.Windows.Forms;
#pragma warning disable

namespace TorvoTra
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : NavigationWindow
    {
        AppPosition position = new AppPosition();


        public MainWindow()
        {
            InitializeComponent();

            if (!AppSession.Drm.ODDActive)
            {
                Show();
                Activate();
            }

        }




        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (SWF.Screen.AllScreens.Length != position.LastMonitorCount)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                Top = position.WindowTop;
                Left = position.WindowLeft;
            }
            if (SWF.Screen.AllScreens.Length == 1)
            {
                // MoveIntoView is called on every load with a single monitor, whether the position
                // was restored or centred.
                position.MoveIntoView();
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The count saved here is the one compared on the next load to choose between
            // restoring and centring.
            position.LastMonitorCount = SWF.Screen.AllScreens.Length;

            position.WindowHeight = Height;
            position.WindowWidth = Width;
            position.WindowTop = Top;
            position.WindowLeft = Left;
            position.Save();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if(Mouse.LeftButton.Equals(MouseButtonState.Pressed)) DragMove();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Swallows Alt chords and Escape so they do not reach the window.
            if(Keyboard.Modifiers == ModifierKeys.Alt || e.Key == Key.Escape || e.SystemKey == Key.Escape) e.Handled = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (AppSession.OddActive) return;
            AppSession.Terminate();
        }
    }
}
