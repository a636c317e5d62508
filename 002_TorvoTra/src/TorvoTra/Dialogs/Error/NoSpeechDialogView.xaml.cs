using System.Windows.Controls;

namespace TorvoTra.Dialogs.Error
{
    /// <summary>
    /// Interaction logic for NoSpeechDialogView.xaml
    /// </summary>
    public partial class NoSpeechDialogView : UserControl
    {
        public NoSpeechDialogView()
        {
            InitializeComponent();
        }
    }
}
