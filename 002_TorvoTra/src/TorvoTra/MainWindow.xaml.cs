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
            // Saved coordinates are trusted only when the monitor count matches the last session;
            // otherwise the window is centred.
            if (SWF.Screen.AllScreens.Length != position.LastMonitorCount)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                Top = position.WindowTop;
                Left = position.WindowLeft;
            }
            // With a single screen the restored position is pulled back into view, since it may
            // lie on a monitor no longer present.
            if (SWF.Screen.AllScreens.Length == 1)
            {
                position.MoveIntoView();
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            position.LastMonitorCount = SWF.Screen.AllScreens.Length;

            // Each value is turned into text with any "." replaced by ",", then parsed with the
            // current culture. Under a culture whose decimal separator is ",", 812.5 becomes
            // "812,5" and parses back to 812.5.
            string s_height = Height.ToString();
            string fin_height = string.Empty;
            if (s_height.Contains(".")) fin_height = s_height.Replace(".", ",");
            else fin_height = s_height;

            string s_width = Width.ToString();
            string fin_width = string.Empty;
            if (s_width.Contains(".")) fin_width = s_width.Replace(".", ",");
            else fin_width = s_width;

            position.WindowHeight = Convert.ToDouble(fin_height);
            position.WindowWidth = Convert.ToDouble(fin_width);

            string fin_top = string.Empty;
            string s_top = Top.ToString();
            if (s_top.Contains(".")) fin_top = s_top.Replace(".", ",");
            else fin_top = s_top;

            string fin_left = string.Empty;
            string s_left = Left.ToString();
            if (s_left.Contains(".")) fin_left = s_left.Replace(".", ",");
            else fin_left = s_left;

            position.WindowTop = Convert.ToDouble(fin_top);
            position.WindowLeft = Convert.ToDouble(fin_left);
            position.Save();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called only while the left button is down; it throws otherwise.
            if(Mouse.LeftButton.Equals(MouseButtonState.Pressed)) DragMove();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Swallows Alt chords and Alt+Escape so system keys do not reach the window.
            if(Keyboard.Modifiers == ModifierKeys.Alt || e.SystemKey == Key.Escape) e.Handled = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Skips process termination while OddActive is set.
            if (AppSession.OddActive) return;
            AppSession.Terminate();
        }
    }
}
