/*
 * Code-behind for a command-duplication control. Its grid selection is cleared whenever the
 * control's visibility changes and after the delete button is clicked. The name box selects all of
 * its text on focus, and the input buttons move focus onto their shortcut labels.
 */
namespace PluginDesigner.Views.CmdViews
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class DuplicateCmdView : UserControl
    {
        public DuplicateCmdView()
        {
            InitializeComponent();
        }

        private void AddCmdView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs both when the control is shown and when it is hidden, so a row picked earlier
            // is not still selected next time.
            this.DataGrid.SelectedIndex = -1;
        }

        private void CmdName_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            this.CmdName.SelectAll();
        }

        private void InputCmdTypeButton_Click(object sender, RoutedEventArgs e)
        {
            this.InputCmdTypeButtonShortcutLabel.Focus();
        }

        private void InputActionButton_Click(object sender, RoutedEventArgs e)
        {
            this.InputActionButtonShortcutLabel.Focus();
        }

        private void DeleteActionButton_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the selection to -1 leaves no row highlighted after a delete.
            this.DataGrid.SelectedIndex = -1;
        }
    }
}
