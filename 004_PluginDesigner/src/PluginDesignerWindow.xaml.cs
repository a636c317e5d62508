/*
 * Code-behind for the main navigation window, which restores and saves its geometry through an
 * AppPosition instance. On load it reuses the saved top and left only if the monitor count is
 * unchanged; otherwise it centres the window. On closing it records the monitor count, size and
 * position, turning comma decimals into dots before parsing, and then saves. It also lets the
 * window be dragged with the left button, swallows Alt and Escape keys, and writes the log on
 * close when logging is not enabled.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using PluginDesigner.Helpers;
using System.ComponentModel;
using System.Windows.Forms;
using SimpleWPF.Navigation;
using PluginDesigner.LoggingModule;

namespace PluginDesigner
{
    public partial class PluginDesignerWindow : NavigationWindow
    {
        /// <summary>
        /// Read in Window_Loaded; filled and then saved in Window_Closing.
        /// </summary>
        AppPosition AppPosition = new AppPosition();
        public PluginDesignerWindow()
        {
            InitializeComponent();
            this.Show();
            this.Activate();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Example: the window was closed with two screens attached and the app is reopened
            // with one. The counts differ, so the window is centred instead of placed at the saved
            // spot.
            if (System.Windows.Forms.Screen.AllScreens.Length == AppPosition.LastMonitorCount)
            {
                this.Top = AppPosition.WindowTop;
                this.Left = AppPosition.WindowLeft;
            }
            else
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }

            // Runs after either branch above whenever exactly one screen is present.
            if (System.Windows.Forms.Screen.AllScreens.Length == 1)
            {
                AppPosition.MoveIntoView();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            AppPosition.LastMonitorCount = System.Windows.Forms.Screen.AllScreens.Length;
            // ToString uses the current culture, so 812,5 under a comma-decimal culture becomes
            // 812.5 for the invariant parse below. Width, top and left go through the same
            // conversion.
            string windowHeight = this.Height.ToString();
            string fetchedWindowHeight = string.Empty;
            if (windowHeight.Contains(","))
            {
                fetchedWindowHeight = windowHeight.Replace(",", ".");
            }
            else
            {
                fetchedWindowHeight = windowHeight;
            }
            string windowWidth = this.Width.ToString();
            string fetchedWindowWidth = string.Empty;
            if (windowWidth.Contains(","))
            {
                fetchedWindowWidth = windowWidth.Replace(",", ".");
            }
            else
            {
                fetchedWindowWidth = windowWidth;
            }
            AppPosition.WindowHeight = Convert.ToDouble(fetchedWindowHeight, CultureInfo.InvariantCulture);
            AppPosition.WindowWidth = Convert.ToDouble(fetchedWindowWidth, CultureInfo.InvariantCulture);

            string windowTop = this.Top.ToString();
            string fetchedWindowTop = string.Empty;
            if (windowTop.Contains(","))
            {
                fetchedWindowTop = windowTop.Replace(",", ".");
            }
            else
            {
                fetchedWindowTop = windowTop;
            }
            string windowLeft = this.Left.ToString();
            string fetchedWindowLeft = string.Empty;
            if (windowLeft.Contains(","))
            {
                fetchedWindowLeft = windowLeft.Replace(",", ".");
            }
            else
            {
                fetchedWindowLeft = windowLeft;
            }
            AppPosition.WindowTop = Convert.ToDouble(fetchedWindowTop, CultureInfo.InvariantCulture);
            AppPosition.WindowLeft = Convert.ToDouble(fetchedWindowLeft, CultureInfo.InvariantCulture);
            // Save comes last, after the monitor count and all four geometry values are set.
            AppPosition.Save();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence this check.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Keyboard.Modifiers equals Alt only when Alt is the sole modifier held. Escape is
            // caught whether it arrives as a normal key or a system key.
            if (Keyboard.Modifiers == ModifierKeys.Alt || e.Key == Key.Escape || e.SystemKey == Key.Escape)
                e.Handled = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // WriteLog is called only when LogEnabled is false.
            if (!LoggingSetup.LogEnabled)
            {
                LoggingSetup.WriteLog();
            }
        }
    }
}
