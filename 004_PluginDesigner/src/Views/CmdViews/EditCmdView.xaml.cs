/*
 * Code-behind for a command-editing control. Focusing the name box selects its whole text, the two
 * button handlers shift keyboard focus onto labels, and the delete handler resets the grid to
 * having no selected row.
 */
namespace PluginDesigner.Views.CmdViews
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class EditCmdView : UserControl
    {
        public EditCmdView()
        {
            InitializeComponent();
        }

        private void CmdName_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            this.CmdName.SelectAll();
        }

        private void InputCmdTypeButton_Click(object sender, RoutedEventArgs e)
        {
            this.InputCmdTypeButtonShortcutLabel.Focus();
        }

        private void SetFocusTo_AddActionButton_Button(object sender, RoutedEventArgs e)
        {
            // Moves focus to the add-action input label, whatever element raised the event.
            this.AddActionButtonInputLabel.Focus();
        }

        private void DeleteActionButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting the index to -1 leaves no grid row selected.
            this.DataGrid.SelectedIndex = -1;
        }
    }
}
