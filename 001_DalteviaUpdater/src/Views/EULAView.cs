namespace DalteviaUpdater.Views
{
    /// <summary>
    /// Interaction logic for EULAView.xaml
    /// </summary>
    public partial class EULAView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Licence screen with Yes and No buttons.
        /// </summary>
        public EULAView()
        {
            InitializeComponent();
        }
    }
}
