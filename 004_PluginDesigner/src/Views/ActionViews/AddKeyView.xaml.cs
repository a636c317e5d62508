/*
 * Code-behind for a WPF key-entry view that keeps groups of toggle buttons mutually exclusive
 * through their Checked handlers. Left/Right, Alt/Ctrl and Shift/Win are each a pair where
 * checking one unchecks the other. The four Option toggles and ModeB and ModeC act as one
 * exclusive set. ModeA only clears ModeB and ModeC. Each handler sets other toggles to false,
 * which raises Unchecked rather than Checked, so the handlers never call each other in a loop.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PluginDesigner.Views.ActionViews
{
    public partial class AddKeyView : UserControl
    {
        public AddKeyView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PreviewKeyDown tunnels down before the focused toggle sees the key, so marking Space
        /// handled here stops it from flipping a button; every other key passes through.
        /// </summary>
        private void KeyDetailsView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // swallow the spacebar so it doesn't toggle the buttons.
            if (e.Key == Key.Space) e.Handled = e.Key == Key.Space;
        }

        /// <summary>
        /// Runs on each visibility change, when shown and when hidden, and puts keyboard focus in
        /// NameBox so typing starts there.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            NameBox.Focus();
        }

        /// <summary>
        /// Example: with Right checked, checking Left sets Right to false, leaving only Left on.
        /// </summary>
        private void Left_Checked(object sender, RoutedEventArgs e)
        {
            if (RightToggle.IsChecked == true) { RightToggle.IsChecked = false; }
        }

        private void Right_Checked(object sender, RoutedEventArgs e)
        {
            if (LeftToggle.IsChecked == true) { LeftToggle.IsChecked = false; }
        }

        private void Alt_Checked(object sender, RoutedEventArgs e)
        {
            if (CtrlToggle.IsChecked == true) { CtrlToggle.IsChecked = false; }
        }

        private void Ctrl_Checked(object sender, RoutedEventArgs e)
        {
            if (AltToggle.IsChecked == true) { AltToggle.IsChecked = false; }
        }

        /// <summary>
        /// Shift and Win pair the same way as Left/Right and Alt/Ctrl.
        /// </summary>
        private void Shift_Checked(object sender, RoutedEventArgs e)
        {
            if (WinToggle.IsChecked == true) { WinToggle.IsChecked = false; }
        }

        private void Win_Checked(object sender, RoutedEventArgs e)
        {
            if (ShiftToggle.IsChecked == true) { ShiftToggle.IsChecked = false; }
        }

        /// <summary>
        /// The reset runs only when C, B, D or ModeB is on. Setting OptionAToggle to true again is
        /// harmless because it is already checked, so no second Checked event fires. Example: with
        /// OptionB on, checking A leaves A as the only checked toggle in the set.
        /// </summary>
        private void OptionA_Checked(object sender, RoutedEventArgs e)
        {
            if (OptionCToggle.IsChecked == true
                || OptionBToggle.IsChecked == true
                || OptionDToggle.IsChecked == true
                || ModeBToggle.IsChecked == true)
            {
                OptionAToggle.IsChecked = true;
                OptionCToggle.IsChecked = false;
                OptionBToggle.IsChecked = false;
                OptionDToggle.IsChecked = false;
                ModeBToggle.IsChecked = false;
                ModeCToggle.IsChecked = false;
            }
        }

        /// <summary>
        /// Same pattern as OptionA_Checked, with OptionC kept on and the rest of the set cleared.
        /// </summary>
        private void OptionC_Checked(object sender, RoutedEventArgs e)
        {
            if (OptionAToggle.IsChecked == true
                || OptionBToggle.IsChecked == true
                || OptionDToggle.IsChecked == true
                || ModeBToggle.IsChecked == true)
            {
                OptionAToggle.IsChecked = false;
                OptionCToggle.IsChecked = true;
                OptionBToggle.IsChecked = false;
                OptionDToggle.IsChecked = false;
                ModeBToggle.IsChecked = false;
                ModeCToggle.IsChecked = false;
            }
        }

        private void OptionB_Checked(object sender, RoutedEventArgs e)
        {
            if (OptionAToggle.IsChecked == true
                || OptionDToggle.IsChecked == true
                || OptionCToggle.IsChecked == true
                || ModeBToggle.IsChecked == true)
            {
                OptionAToggle.IsChecked = false;
                OptionCToggle.IsChecked = false;
                OptionBToggle.IsChecked = true;
                OptionDToggle.IsChecked = false;
                ModeBToggle.IsChecked = false;
                ModeCToggle.IsChecked = false;
            }
        }

        private void OptionD_Checked(object sender, RoutedEventArgs e)
        {
            if (OptionAToggle.IsChecked == true
                || OptionBToggle.IsChecked == true
                || OptionCToggle.IsChecked == true
                || ModeBToggle.IsChecked == true)
            {
                OptionAToggle.IsChecked = false;
                OptionCToggle.IsChecked = false;
                OptionBToggle.IsChecked = false;
                OptionDToggle.IsChecked = true;
                ModeBToggle.IsChecked = false;
                ModeCToggle.IsChecked = false;
            }
        }

        /// <summary>
        /// Clears all four options and both other modes without any condition, so ModeB ends as the
        /// only checked toggle among options and modes.
        /// </summary>
        private void ModeB_Checked(object sender, RoutedEventArgs e)
        {
            OptionAToggle.IsChecked = false;
            OptionCToggle.IsChecked = false;
            OptionBToggle.IsChecked = false;
            OptionDToggle.IsChecked = false;
            ModeAToggle.IsChecked = false;
            ModeCToggle.IsChecked = false;
        }

        /// <summary>
        /// Clears only the other two modes and leaves any checked Option toggle on, so ModeA can
        /// sit alongside one option.
        /// </summary>
        private void ModeA_Checked(object sender, RoutedEventArgs e)
        {
            ModeBToggle.IsChecked = false;
            ModeCToggle.IsChecked = false;
        }

        /// <summary>
        /// Like ModeB, it clears every option and both other modes.
        /// </summary>
        private void ModeC_Checked(object sender, RoutedEventArgs e)
        {
            ModeBToggle.IsChecked = false;
            OptionAToggle.IsChecked = false;
            OptionCToggle.IsChecked = false;
            OptionBToggle.IsChecked = false;
            OptionDToggle.IsChecked = false;
            ModeAToggle.IsChecked = false;
        }
    }
}
