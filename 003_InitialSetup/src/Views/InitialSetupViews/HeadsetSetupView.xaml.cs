/*
 * This code-behind loads the headset setup view's XAML, and its keyboard-focus preview handler is
 * empty, so focus changes pass through unchanged.
 */
using SimpleWPF.ViewModels;
using InitialSetup.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

namespace InitialSetup.Views.InitialSetupViews
{
    /// <summary>
    /// Interaction logic for HeadsetSetupView.xaml
    /// </summary>
    public partial class HeadsetSetupView : UserControl
    {
        public HeadsetSetupView()
        {
            InitializeComponent();
        }

        private void UserControl_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }
    }
}
