using System.Windows;
using System.Windows.Controls;

namespace DalteviaUpdater.Dialogs.Error
{
    /// <summary>
    /// Interaction logic for ErrorDialogView.xaml
    /// </summary>
    public partial class ErrorDialogView : UserControl
    {
        public ErrorDialogView()
        {
            InitializeComponent();
        }
    }
}
