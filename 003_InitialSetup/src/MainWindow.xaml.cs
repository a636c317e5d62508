using SimpleWPF.Navigation;
using System;
using System.Windows;
using System.Windows.Input;

namespace InitialSetup
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class InitialSetupWindow : NavigationWindow
    {
        public InitialSetupWindow()
        {
            this.InitializeComponent();
            this.Show();
            this.Activate();
        }

        /// <summary>
        /// Left-button press anywhere not handled by a child starts a window drag.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //Fenster kann durch Drücken und Ziehen irgendwo im Window außer Buttons verschoben werden
            if (Mouse.LeftButton.Equals(MouseButtonState.Pressed))
            {
                DragMove();
            }
        }
        /// <summary>
        /// Runs in the preview phase so Alt combinations and Escape are swallowed before any child
        /// control sees them.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //Alt-Tastenkombinationen (z. B. Alt+F4) und Escape werden unterdrückt
            if ((Keyboard.Modifiers == ModifierKeys.Alt) || (e.Key == Key.Escape) || (e.SystemKey == Key.Escape))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Closing the window ends the setup unless the session already reports the program as
        /// closed, so shutdown is not run twice.
        /// </summary>
        void InitialSetupWindow_Closed(object sender, EventArgs e)
        {
            if (Properties.SetupSession.IsProgramClosed) return;
            Properties.SetupSession.CloseSetup();
        }
    }
}
