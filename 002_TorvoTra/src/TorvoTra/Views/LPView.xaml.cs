/*
 * Code-behind for a view whose paste button copies the clipboard's text, trimmed, into WordTB.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorvoTra.Views
{
    /// <summary>
    /// Interaction logic for LPView.xaml
    /// </summary>
    public partial class LPView : UserControl
    {
        public LPView()
        {
            InitializeComponent();
        }

        private void PasteBTN_Click(object sender, RoutedEventArgs e)
        {
            IDataObject clipboardData = Clipboard.GetDataObject();
            // Clipboard content with no text form is ignored and leaves WordTB unchanged; Trim
            // drops leading and trailing whitespace, such as a copied line break.
            if (clipboardData.GetDataPresent(DataFormats.Text))
            {
                string clipboardText = (string)clipboardData.GetData(DataFormats.Text);
                WordTB.Text = clipboardText.Trim();
            }
        }

        private void WordTB_GotFocus(object sender, RoutedEventArgs e)
        {
            WordTB.Focus();
        }
    }
}
