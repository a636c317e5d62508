/*
 * This code-behind only loads the setup view's XAML, and the behaviour comes from bindings.
 */
using SimpleWPF.ViewModels;
using System.Windows.Controls;

namespace InitialSetup.Views
{
    /// <summary>
    /// Interaction logic for InitialSetupView.xaml
    /// </summary>
    public partial class InitialSetupView : UserControl
    {
        public InitialSetupView()
        {
            InitializeComponent();
        }
    }
}
