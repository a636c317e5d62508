/*
 * Code-behind for a WPF control whose text box takes digits only. Typed text is checked against a
 * non-digit pattern, the space key is blocked separately, and focusing the box selects all of its
 * content.
 */
namespace PluginDesigner.Views.ActionViews
{
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class AddHoldView : UserControl
    {
        /// <summary>
        /// Matches any run of non-digit characters, so "12" passes while "1a" or "-5" is rejected;
        /// an empty string has no match and passes.
        /// </summary>
        private static readonly Regex Regex = new Regex("[^0-9]+");

        public AddHoldView()
        {
            InitializeComponent();
        }

        private static bool IsTextAllowed(string text)
        {
            return !Regex.IsMatch(text);
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops rejected characters before they reach the box.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting everything on focus lets a newly typed number replace the old value
            // instead of being appended to it.
            this.textBox.Focus();
            this.textBox.SelectAll();
        }
    }
}
