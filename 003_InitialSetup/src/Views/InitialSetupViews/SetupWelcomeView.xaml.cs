/*
 * This code-behind for the setup's welcome page only loads the XAML markup in its constructor.
 */
using SimpleWPF.ViewModels;
using System.Windows.Controls;

namespace InitialSetup.Views.InitialSetupViews
{
    /// <summary>
    /// Interaction logic for SetupWelcomeView.xaml
    /// </summary>
    public partial class SetupWelcomeView : UserControl
    {
        public SetupWelcomeView()
        {
            InitializeComponent();
        }
    }
}
