using System.Windows.Controls;

namespace InitialSetup.Views.InitialSetupViews
{
    /// <summary>
    /// Interaction logic for TrainProcessView.xaml
    /// </summary>
    public partial class TrainProcessView : UserControl
    {
        /// <summary>
        /// Training screen whose canvas is filled through bindings.
        /// </summary>
        public TrainProcessView()
        {
            InitializeComponent();
        }
    }
}
