/*
 * Code-behind for the headset settings view; just before the button combos control loses keyboard
 * focus, it sets IsAViewActive on its DataContext, which must be a SettingsViewModel.
 */
using System.Windows.Controls;
using System.Windows.Input;

using TorvoTra.ViewModels;


namespace TorvoTra.Views.SettingsViews
{

    /// <summary>
    /// Interaction logic for HeadsetSettingsView.xaml
    /// </summary>
    public partial class HeadsetSettingsView : UserControl
    {

        public HeadsetSettingsView()
        {
            this.InitializeComponent();
        }

        private void ButtonCombos_PreviewLostKeyboardFocus(object sender,
            KeyboardFocusChangedEventArgs e)
        {
            (DataContext as SettingsViewModel).IsAViewActive = true;
        }
    }
}
