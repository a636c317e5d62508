/*
 * Code-behind for the WPF window used as the IDialogWindow; its constructor only builds the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using SimpleWPF.Dialog;

namespace PluginManager.Services
{
    public partial class DialogWindow : Window, IDialogWindow        
    {
        public DialogWindow()
        {
            this.InitializeComponent();
        }
    }      
}
