/*
 * Code-behind for the confidence settings view; it only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorvoTra.Views.SettingsViews
{
    /// <summary>
    /// Interaction logic for ConfidenceSettingsView.xaml
    /// </summary>
    public partial class ConfidenceSettingsView : UserControl
    {

        public ConfidenceSettingsView()
        {
            this.InitializeComponent();

        }
    }
}
