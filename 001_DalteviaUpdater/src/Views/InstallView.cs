namespace DalteviaUpdater.Views
{
    /// <summary>
    /// Interaction logic for InstallView.xaml
    /// </summary>
    public partial class InstallView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Install screen showing progress text.
        /// </summary>
        public InstallView()
        {
            InitializeComponent();
        }
    }

}
