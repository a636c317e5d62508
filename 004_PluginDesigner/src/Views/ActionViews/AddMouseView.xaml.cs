/*
 * Code-behind for a mouse-action editor that keeps its XAML toggle controls mutually exclusive.
 * ButtonDown and ButtonUp clear each other, and LeftClick, RightClick and MiddleClick clear one
 * another. The nine modifier toggles (Ctrl, M, Alt and the left and right Shift, Ctrl and Alt)
 * also clear one another, so the most recently checked one stays. Several handlers also clear
 * DoubleClick. Every handler reads and writes only IsChecked on named controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace PluginDesigner.Views.ActionViews
{
    /// <summary>
    /// Interaction logic for AddMouseView.xaml
    /// </summary>
    public partial class AddMouseView : UserControl
    {
        // Declare vars
        public bool LShiftIsToggled = false, RShiftIsToggled = false;
        public bool LCtrlIsToggled = false, RCtrlIsToggled = false;
        public bool LAltIsToggled = false, RAltIsToggled = false;

        public bool nonNumberEntered = false;
        /// <summary>
        /// The class is negated, so a match means the text holds at least one character other than
        /// a digit, '.' or '-'; "12a" matches at "a", while "-3.5" and even "1-2" do not, so only
        /// characters are checked, not number format.
        /// </summary>
        private static readonly Regex Numbers_regex = new Regex("[^0-9.-]+"); // regex that matches disallowed text

        public AddMouseView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checking ButtonDown unchecks ButtonUp so the two are not left checked together;
        /// unchecking either one sets nothing, so both may end up unchecked.
        /// </summary>
        private void ButtonDown_Checked(object sender, RoutedEventArgs e)
        {
            if (ButtonUp.IsChecked == true)
            {
                ButtonUp.IsChecked = false;
            }
        }

        /// <summary>
        /// Mirror of ButtonDown_Checked with the two buttons swapped.
        /// </summary>
        private void ButtonUp_Checked(object sender, RoutedEventArgs e)
        {
            if (ButtonDown.IsChecked == true)
            {
                ButtonDown.IsChecked = false;
            }
        }

        /// <summary>
        /// Clears the other two buttons so one stays checked; DoubleClick is cleared without any
        /// test, so choosing left click always drops a double-click selection.
        /// </summary>
        private void LeftClick_Checked(object sender, RoutedEventArgs e)
        {
            if (RightClick.IsChecked == true)
            {
                RightClick.IsChecked = false;
            }
            if (MiddleClick.IsChecked == true)
            {
                MiddleClick.IsChecked = false;
            }
            DoubleClick.IsChecked = false;
        }

        /// <summary>
        /// Same as LeftClick_Checked with left and right swapped, including the unconditional
        /// DoubleClick reset.
        /// </summary>
        private void RightClick_Checked(object sender, RoutedEventArgs e)
        {
            if (MiddleClick.IsChecked == true)
            {
                MiddleClick.IsChecked = false;
            }
            if (LeftClick.IsChecked == true)
            {
                LeftClick.IsChecked = false;
            }
            DoubleClick.IsChecked = false;
        }

        /// <summary>
        /// Clears left and right but, unlike those two handlers, leaves DoubleClick as it is.
        /// </summary>
        private void MiddleClick_Checked(object sender, RoutedEventArgs e)
        {
            if (RightClick.IsChecked == true)
            {
                RightClick.IsChecked = false;
            }
            if (LeftClick.IsChecked == true)
            {
                LeftClick.IsChecked = false;
            }
        }

        /// <summary>
        /// The block runs only when another modifier is already checked; it then clears every other
        /// modifier and sets Ctrl again. Setting Ctrl to true while it is already true raises no
        /// second Checked event, because WPF fires it only when the value changes, so the handler
        /// does not recurse. Unlike the other modifier handlers, this one leaves DoubleClick alone.
        /// </summary>
        private void ctrl_checked(object sender, RoutedEventArgs e)
        {
            // Ctrl is left out of the test because it is already true when this handler runs.
            if (LShift.IsChecked == true || RShift.IsChecked == true || RCtrl.IsChecked == true || LCtrl.IsChecked == true || Alt.IsChecked == true || LAlt.IsChecked == true || RAlt.IsChecked == true || M.IsChecked == true)
            {
                M.IsChecked = false;
                Ctrl.IsChecked = true;
                LShift.IsChecked = false;
                RShift.IsChecked = false;
                RCtrl.IsChecked = false;
                LCtrl.IsChecked = false;
                Alt.IsChecked = false;
                LAlt.IsChecked = false;
                RAlt.IsChecked = false;
            }
        }
        /// <summary>
        /// Same pattern for M, and it also clears DoubleClick; when no other modifier is checked
        /// the block is skipped, so DoubleClick keeps its state.
        /// </summary>
        private void m_checked(object sender, RoutedEventArgs e)
        {
            if (LShift.IsChecked == true || RShift.IsChecked == true || RCtrl.IsChecked == true || LCtrl.IsChecked == true || Alt.IsChecked == true || LAlt.IsChecked == true || RAlt.IsChecked == true || Ctrl.IsChecked == true)
            {
                M.IsChecked = true;
                Ctrl.IsChecked = false;
                LShift.IsChecked = false;
                RShift.IsChecked = false;
                RCtrl.IsChecked = false;
                LCtrl.IsChecked = false;
                Alt.IsChecked = false;
                DoubleClick.IsChecked = false;
                LAlt.IsChecked = false;
                RAlt.IsChecked = false;
            }
        }
        /// <summary>
        /// Example: with RAlt checked, checking LShift finds RAlt true, so RAlt, every other
        /// modifier and DoubleClick are cleared, and only LShift stays checked.
        /// </summary>
        private void lshift_checked(object sender, RoutedEventArgs e)
        {
            if (Ctrl.IsChecked == true || RShift.IsChecked == true || RCtrl.IsChecked == true || LCtrl.IsChecked == true || Alt.IsChecked == true || LAlt.IsChecked == true || RAlt.IsChecked == true || M.IsChecked == true)
            {
                M.IsChecked = false;
                Ctrl.IsChecked = false;
                LShift.IsChecked = true;
                RShift.IsChecked = false;
                RCtrl.IsChecked = false;
                LCtrl.IsChecked = false;
                Alt.IsChecked = false;
                DoubleClick.IsChecked = false;
                LAlt.IsChecked = false;
                RAlt.IsChecked = false;
            }
        }

        /// <summary>
        /// Same as lshift_checked, keeping RShift instead.
        /// </summary>
        private void rshift_checked(object sender, RoutedEventArgs e)
        {
            if (Ctrl.IsChecked == true || LShift.IsChecked == true || RCtrl.IsChecked == true || LCtrl.IsChecked == true || Alt.IsChecked == true || LAlt.IsChecked == true || RAlt.IsChecked == true || M.IsChecked == true)
            {
                M.IsChecked = false;
                Ctrl.IsChecked = false;
                LShift.IsChecked = false;
                RShift.IsChecked = true;
                RCtrl.IsChecked = false;
                LCtrl.IsChecked = false;
                Alt.IsChecked = false;
                DoubleClick.IsChecked = false;
                LAlt.IsChecked = false;
                RAlt.IsChecked = false;
            }
        }

        /// <summary>
        /// Same as lshift_checked, keeping LCtrl instead.
        /// </summary>
        private void lctrl_checked(object sender, RoutedEventArgs e)
        {
            if (Ctrl.IsChecked == true || LShift.IsChecked == true || RShift.IsChecked == true || RCtrl.IsChecked == true || Alt.IsChecked == true || LAlt.IsChecked == true || RAlt.IsChecked == true || M.IsChecked == true)
            {
                M.IsChecked = false;
                Ctrl.IsChecked = false;
                LShift.IsChecked = false;
                RShift.IsChecked = false;
                RCtrl.IsChecked = false;
                LCtrl.IsChecked = true;
                Alt.IsChecked = false;
                DoubleClick.IsChecked = false;
                LAlt.IsChecked = false;
                RAlt.IsChecked = false;
            }
        }

        /// <summary>
        /// Same as lshift_checked, keeping RCtrl instead.
        /// </summary>
        private void rctrl_checked(object sender, RoutedEventArgs e)
        {
            if (Ctrl.IsChecked == true || LShift.IsChecked == true || RShift.IsChecked == true || LCtrl.IsChecked == true || Alt.IsChecked == true || LAlt.IsChecked == true || RAlt.IsChecked == true || M.IsChecked == true)
            {
                M.IsChecked = false;
                Ctrl.IsChecked = false;
                LShift.IsChecked = false;
                RShift.IsChecked = false;
                RCtrl.IsChecked = true;
                LCtrl.IsChecked = false;
                Alt.IsChecked = false;
                DoubleClick.IsChecked = false;
                LAlt.IsChecked = false;
                RAlt.IsChecked = false;
            }
        }

        /// <summary>
        /// Same pattern for Alt; its own check is left out of the test and it is set to true inside
        /// the block.
        /// </summary>
        private void alt_checked(object sender, RoutedEventArgs e)
        {
            if (Ctrl.IsChecked == true || LShift.IsChecked == true || RShift.IsChecked == true || RCtrl.IsChecked == true || LCtrl.IsChecked == true || LAlt.IsChecked == true || RAlt.IsChecked == true || M.IsChecked == true)
            {
                Alt.IsChecked = true;
                M.IsChecked = false;
                Ctrl.IsChecked = false;
                LShift.IsChecked = false;
                RShift.IsChecked = false;
                RCtrl.IsChecked = false;
                LCtrl.IsChecked = false;
                DoubleClick.IsChecked = false;
                LAlt.IsChecked = false;
                RAlt.IsChecked = false;
            }
        }

        /// <summary>
        /// Same pattern, keeping LAlt and clearing Alt and RAlt with the rest.
        /// </summary>
        private void lalt_checked(object sender, RoutedEventArgs e)
        {
            if (Ctrl.IsChecked == true || LShift.IsChecked == true || RShift.IsChecked == true || RCtrl.IsChecked == true || LCtrl.IsChecked == true || Alt.IsChecked == true || RAlt.IsChecked == true || M.IsChecked == true)
            {
                Alt.IsChecked = false;
                M.IsChecked = false;
                Ctrl.IsChecked = false;
                LShift.IsChecked = false;
                RShift.IsChecked = false;
                RCtrl.IsChecked = false;
                LCtrl.IsChecked = false;
                DoubleClick.IsChecked = false;
                LAlt.IsChecked = true;
                RAlt.IsChecked = false;
            }
        }

        /// <summary>
        /// Same pattern, keeping RAlt and clearing Alt and LAlt with the rest.
        /// </summary>
        private void ralt_checked(object sender, RoutedEventArgs e)
        {
            if (Ctrl.IsChecked == true || LShift.IsChecked == true || RShift.IsChecked == true || RCtrl.IsChecked == true || LCtrl.IsChecked == true || Alt.IsChecked == true || LAlt.IsChecked == true || M.IsChecked == true)
            {
                Alt.IsChecked = false;
                M.IsChecked = false;
                Ctrl.IsChecked = false;
                LShift.IsChecked = false;
                RShift.IsChecked = false;
                RCtrl.IsChecked = false;
                LCtrl.IsChecked = false;
                DoubleClick.IsChecked = false;
                LAlt.IsChecked = false;
                RAlt.IsChecked = true;
            }
        }

    }
}
