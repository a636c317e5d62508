namespace DalteviaUpdater.Views
{
    /// <summary>
    /// Interaction logic for DalteviaUpdaterView.xaml
    /// </summary>
    public partial class DalteviaUpdaterView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Main updater screen; it holds no code-behind logic.
        /// </summary>
        public DalteviaUpdaterView()
        {
            InitializeComponent();
        }
    }
}
