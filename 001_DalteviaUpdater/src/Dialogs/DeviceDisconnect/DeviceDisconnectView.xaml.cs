using System.Windows;
using System.Windows.Controls;

namespace DalteviaUpdater.Dialogs.DeviceDisconnect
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
