namespace DalteviaUpdater.Views
{
    /// <summary>
    /// Interaction logic for UpdateView.xaml
    /// </summary>
    public partial class UpdateView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Update screen; it holds no code-behind logic.
        /// </summary>
        public UpdateView()
        {
            InitializeComponent();
        }
    }
}
