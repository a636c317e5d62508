/*
 * Code-behind for a command-editing control. Its handlers select the whole command name on
 * keyboard focus, move focus onto shortcut labels when the input buttons are clicked, and clear
 * the grid selection when an action is added.
 */
namespace PluginDesigner.Views.CmdViews
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class AddCmdView : UserControl
    {
        public AddCmdView()
        {
            InitializeComponent();
        }

        private void CmdName_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            this.CmdName.SelectAll();
        }

        private void InputCmdTypeButton_Click(object sender, RoutedEventArgs e)
        {
            // Moves keyboard focus to the label next to the button.
            this.InputCmdTypeButtonShortcutLabel.Focus();
        }

        private void InputActionButton_Click(object sender, RoutedEventArgs e)
        {
            this.InputActionButtonShortcutLabel.Focus();
        }

        private void AddActionButton_Click(object sender, RoutedEventArgs e)
        {
            // An index of -1 leaves no grid row selected.
            this.DataGrid.SelectedIndex = -1;
        }
    }
}
