using System.Windows.Controls;

namespace InitialSetup.Views.SubViews
{
    /// <summary>
    /// Interaction logic for InputBox.xaml
    /// </summary>
    public partial class InputBox : UserControl
    {
        /// <summary>
        /// Input box sub view with no code-behind logic.
        /// </summary>
        public InputBox()
        {
            InitializeComponent();
        }
    }
}
