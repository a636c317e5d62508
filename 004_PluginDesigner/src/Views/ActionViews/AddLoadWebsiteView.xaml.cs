/*
 * Code-behind that selects all of URIBox's text on focus changes and lets a paste button fill the
 * box from the clipboard.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PluginDesigner.Views.ActionViews
{
    public partial class AddLoadWebsiteView : UserControl
    {
        public AddLoadWebsiteView()
        {
            InitializeComponent();
        }

        private void URIBox_KeyboardFocusChanged(object sender, KeyboardFocusChangedEventArgs e)
        {
            URIBox.SelectAll();
        }

        /// <summary>
        /// Takes only text from the clipboard and trims surrounding whitespace; other formats leave
        /// the box as it was.
        /// </summary>
        private void PasteURI_Click(object sender, RoutedEventArgs e)
        {
            IDataObject data = Clipboard.GetDataObject();

            if (data.GetDataPresent(DataFormats.Text))
            {
                var Text = (string)data.GetData(DataFormats.Text);
                URIBox.Text = Text.Trim();
            }
        }
    }
}
