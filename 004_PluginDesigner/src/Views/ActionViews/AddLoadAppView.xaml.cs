/*
 * Code-behind whose only behaviour is selecting all of URIBox's text when its focus changes.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace PluginDesigner.Views.ActionViews
{
    public partial class AddLoadAppView : UserControl
    {
        public AddLoadAppView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fires when focus is gained or lost, so the whole text is selected and ready to
        /// overwrite.
        /// </summary>
        private void URIBox_KeyboardFocusChanged(object sender, KeyboardFocusChangedEventArgs e)
        {
            URIBox.SelectAll();
        }
    }
}
