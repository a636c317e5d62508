/*
 * Code-behind for the mode-name editor. Selecting all text when the box gains keyboard focus lets
 * typing replace the whole existing name.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace PluginDesigner.Views.ModeViews
{
    public partial class EditModeNameView : UserControl
    {
        public EditModeNameView()
        {
            InitializeComponent();
        }

        private void ModeNameTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ModeNameTextBox.SelectAll();
        }
    }
}
