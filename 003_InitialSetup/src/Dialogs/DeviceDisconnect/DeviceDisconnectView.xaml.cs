using System.Windows.Controls;

namespace InitialSetup.Dialogs.DeviceDisconnect
{
    /// <summary>
    /// Interaction logic for DeviceDisconnectView.xaml
    /// </summary>
    public partial class DeviceDisconnectView : UserControl
    {
        public DeviceDisconnectView()
        {
            InitializeComponent();
        }
    }
}
