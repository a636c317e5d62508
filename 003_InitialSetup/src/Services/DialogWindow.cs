using SimpleWPF.Dialog;
using System.Windows;

namespace InitialSetup.Services
{
    /// <summary>
    /// Interaction logic for DialogWindow.xaml
    /// </summary>
    public partial class DialogWindow : Window, IDialogWindow
    {
    }
}
