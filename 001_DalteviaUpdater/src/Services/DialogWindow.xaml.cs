using SimpleWPF.Dialog;
using System.Windows;

namespace DalteviaUpdater.Services
{
    /// <summary>
    /// Interaction logic for DialogWindow.xaml
    /// </summary>
    public partial class DialogWindow : Window, IDialogWindow
    {
        /// <summary>
        /// Empty host window for SimpleWPF dialogs; the content is placed in the ContentPresenter.
        /// </summary>
        public DialogWindow()
        {
            InitializeComponent();
        }
    }
}
