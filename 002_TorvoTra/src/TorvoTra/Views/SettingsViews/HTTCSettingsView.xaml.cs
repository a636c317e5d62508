/*
 * Code-behind for a settings view whose buttons each move keyboard focus to a matching message
 * element when clicked; one button chooses its target message from the state of two checkable
 * items.
 */
using System.Windows;
using System.Windows.Controls;


namespace TorvoTra.Views.SettingsViews
{
    /// <summary>
    /// Interaction logic for HTTCSettingsView.xaml
    /// </summary>
    public partial class HTTCSettingsView : UserControl
    {

        public HTTCSettingsView()
        {
            this.InitializeComponent();
        }

        private void OpenPlaySoundsButton_Click(object sender,
            RoutedEventArgs e)
        {
            PlaySoundsMsg.Focus();
        }

        private void OpenDisableClapsButton_Click(object sender,
            RoutedEventArgs e)
        {
            ClapsHSOnlyMsg.Focus();
        }

        private void OpenClapControlButton_Click(object sender,
            RoutedEventArgs e)
        {
            ClapTriggerMsg.Focus();
        }

        private void OpenMinClapCallButton_Click(object sender,
            RoutedEventArgs e)
        {
            MinClapCallMsg.Focus();
        }

        private void TrainOpenModelLogicButton_Click(object sender,
            RoutedEventArgs e)
        {
            // Both checks run in turn, so when both items are checked CTAsWordsMsg is focused last
            // and keeps focus. A null IsChecked counts as unchecked, and with neither checked,
            // focus does not move.
            if (CTI1.IsChecked.GetValueOrDefault())
                CTAgreeMsg.Focus();
            if (CTI2.IsChecked.GetValueOrDefault())
                CTAsWordsMsg.Focus();
        }

        private void TimingSettingsButton_Click(object sender,
            RoutedEventArgs e)
        {
            ClapHearingMsg.Focus();
        }
    }
}
