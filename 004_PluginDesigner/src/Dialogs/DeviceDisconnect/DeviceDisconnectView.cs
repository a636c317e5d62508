/*
 * Code-behind for the device-disconnect dialog view; its constructor only loads the control's
 * layout from XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace PluginDesigner.Dialogs.DeviceDisconnect
{
    /// <summary>
    /// Interaction logic for DeviceDisconnectView.xaml
    /// </summary>
    public partial class DeviceDisconnectView : System.Windows.Controls.UserControl
    {
        public DeviceDisconnectView()
        {
            InitializeComponent();
        }
    }

}
