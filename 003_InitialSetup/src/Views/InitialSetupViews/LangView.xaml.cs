using System.Windows.Controls;

namespace InitialSetup.Views.InitialSetupViews
{
    /// <summary>
    /// Interaction logic for LangView.xaml
    /// </summary>
    public partial class LangView : UserControl
    {
        /// <summary>
        /// Language selection screen with no code-behind logic.
        /// </summary>
        public LangView()
        {
            InitializeComponent();
        }
    }
}
