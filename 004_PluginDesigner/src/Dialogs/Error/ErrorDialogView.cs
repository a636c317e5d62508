using System.Windows.Controls;

namespace PluginDesigner.Dialogs.Error
{
    /// <summary>
    /// Interaction logic for ErrorDialogView.xaml
    /// </summary>
    public partial class ErrorDialogView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the view model supplies the commands.
        /// </summary>
        public ErrorDialogView()
        {
            InitializeComponent();
        }
    }
}
