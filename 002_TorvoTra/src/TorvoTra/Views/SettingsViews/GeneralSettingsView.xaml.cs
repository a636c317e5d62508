/*
 * Code-behind for the general settings view, where each of four handlers reacts to its own
 * control's enabled state changing by selecting that control's contents and giving it keyboard
 * focus.
 */
using System.Windows;
using System.Windows.Controls;


namespace TorvoTra.Views.SettingsViews
{
    /// <summary>
    /// Interaction logic for GeneralSettingsView.xaml
    /// </summary>
    public partial class GeneralSettingsView : UserControl
    {
        public GeneralSettingsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// IsEnabledChanged fires both when the control becomes enabled and when it becomes
        /// disabled, so this runs on either change.
        /// </summary>
        private void PlaybackSoundStatus_IsEnabledChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            PlaybackSoundStatus.SelectAll();
            PlaybackSoundStatus.Focus();
        }

        private void PlaybackSoundVolume_IsEnabledChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            // Same steps as the other handlers, but focus is set before the contents are selected.
            PlaybackSoundVolume.Focus();
            PlaybackSoundVolume.SelectAll();
        }

        private void AssistantVerbose_IsEnabledChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            AssistantVerbose.SelectAll();
            AssistantVerbose.Focus();
        }

        private void AssistantVolume_IsEnabledChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            AssistantVolume.SelectAll();
            AssistantVolume.Focus();
        }
    }
}
