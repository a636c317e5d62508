namespace DalteviaUpdater.Views
{
    /// <summary>
    /// Interaction logic for StartupView.xaml
    /// </summary>
    public partial class StartupView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Startup screen with a rotating path.
        /// </summary>
        public StartupView()
        {
            InitializeComponent();
        }
    }
}
