/*
 * Code-behind for the designer view. It keeps the selected items of FxListView and
 * FxTargetListView scrolled into view. It also limits the delay and pause boxes to digits, dots
 * and minus signs, and blocks the space key in both.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace PluginDesigner.Views
{
    public partial class PluginDesignerView : UserControl
    {
        public PluginDesignerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Matches any run of characters other than 0-9, '.' and '-'. For example, "1.5" has no
        /// match and is allowed, while "1a" matches and is rejected.
        /// </summary>
        private static readonly Regex _regex = new Regex(@"[^0-9.-]+");

        private void FxListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FxListView.ScrollIntoView(FxListView.SelectedItem);
        }

        private void FxListView_TargetUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
        }

        private void FxTargetListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FxTargetListView.ScrollIntoView(FxTargetListView.SelectedItem);
        }

        private static bool IsTextAllowed(string text)
        {
            // Checks characters only, not whether the whole text forms a valid number.
            return !_regex.IsMatch(text);
        }

        private void DelayTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true cancels the typed text, so a rejected character never
            // reaches the box.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void PauseTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void DelayTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only the space key is suppressed; every other key passes through.
            e.Handled = e.Key == Key.Space;
        }

        private void PauseTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = e.Key == Key.Space;
        }
    }
}
