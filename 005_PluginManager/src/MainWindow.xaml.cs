using System.ComponentModel;
using System.Windows;
using PluginManager.Helpers;
using SimpleWPF.Navigation;

namespace PluginManager
{
    /// <summary>
    /// The main window shows the provider's Current view model, placed where it was last closed.
    /// </summary>
    public partial class MainWindow : NavigationWindow
    {
        AppPosition position = new AppPosition();

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Height = position.WindowHeight;
            Width = position.WindowWidth;
            if (System.Windows.Forms.Screen.AllScreens.Length == 1)
            {
                position.MoveIntoView();
            }
            // Saved coordinates are used only when the monitor count matches the last session.
            if (System.Windows.Forms.Screen.AllScreens.Length == position.LastMonitorCount)
            {
                Top = position.WindowTop;
                Left = position.WindowLeft;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            position.LastMonitorCount = System.Windows.Forms.Screen.AllScreens.Length;
            position.WindowHeight = Height;
            position.WindowWidth = Width;
            position.WindowTop = Top;
            position.WindowLeft = Left;
            position.WindowState = WindowState;
            position.Save();
        }
    }
}
