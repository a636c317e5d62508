/*
 * Code-behind for the license registration view that fills the token box from the clipboard and
 * keeps keyboard focus on that box.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorvoTra.Views.InitialSetupViews
{
    /// <summary>
    /// Interaction logic for LicenseRegisterView.xaml
    /// </summary>
    public partial class LicenseRegisterView : UserControl
    {
        public LicenseRegisterView()
        {
            InitializeComponent();
        }

        private void PasteFromClipboardButton_Click(object sender,
            RoutedEventArgs e)
        {
            IDataObject iDataObject = Clipboard.GetDataObject();

            // Pastes only when the clipboard holds text, and trims surrounding whitespace before
            // replacing the token box's contents.
            if (iDataObject.GetDataPresent(DataFormats.Text))
            {
                var txtData = (string)iDataObject.GetData(DataFormats.Text);
                TokenTB.Text = txtData.Trim();
            }
        }

        /// <summary>
        /// Focus arriving on the key box is passed on to the token box.
        /// </summary>
        private void ActiveKeyTB_GotFocus(object sender,
            RoutedEventArgs e)
        {
            TokenTB.Focus();
        }
    }
}
