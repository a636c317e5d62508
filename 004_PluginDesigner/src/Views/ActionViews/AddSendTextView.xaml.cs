/*
 * Code-behind for the send-text action view; it adds one focus behaviour to the control named Yes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PluginDesigner.Views.ActionViews
{
    /// <summary>
    /// Interaction logic for AddSendTextView.xaml
    /// </summary>
    public partial class AddSendTextView : UserControl
    {
        public AddSendTextView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selecting all text on focus makes typing replace the existing text instead of inserting
        /// into it.
        /// </summary>
        private void Yes_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Yes.SelectAll();
        }
    }
}
