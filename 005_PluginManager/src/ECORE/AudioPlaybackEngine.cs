/*
 * Plays sound files through one output device that starts in the constructor and runs for the
 * object's lifetime. Each file becomes a new input of a float mixer, so several sounds overlap.
 * Inputs are wrapped so each file reader is disposed when it runs out. Mono files are widened to
 * stereo to match the mixer. StopPlaySound clears every input of the shared Instance.
 */
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;

namespace PluginManager.ECORE
{
    public class AudioPlaybackEngine : IDisposable
    {
        private readonly IWavePlayer outputDevice;
        private readonly MixingSampleProvider mixer;
        public static readonly AudioPlaybackEngine Instance = new AudioPlaybackEngine(44100, 2);

        public AudioPlaybackEngine(int sampleRate = 44100, int channelCount = 2)
        {
            outputDevice = new WaveOutEvent();
            // ReadFully makes the mixer return full buffers of silence while it has no inputs, so
            // the device keeps playing and later sounds start without calling Play again.
            mixer = new MixingSampleProvider(WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, channelCount))
            {
                ReadFully = true
            };
            outputDevice.Init(mixer);
            outputDevice.Play();
        }
        public void PlaySound(string fileName)
        {
            var input = new AudioFileReader(fileName);
            AddMixerInput(new AutoDisposeFileReader(input));
            // The stored voice volume runs 0 to 100 and is scaled to the reader's 0 to 1 range, so
            // a setting of 50 plays at 0.5.
            input.Volume = SettingsStore.ESettings.DalteviaVoiceVol / 100f;
        }
        private ISampleProvider ConvertToRightChannelCount(ISampleProvider input)
        {
            if (input.WaveFormat.Channels == mixer.WaveFormat.Channels)
            {
                return input;
            }
            if (input.WaveFormat.Channels == 1 && mixer.WaveFormat.Channels == 2)
            {
                return new MonoToStereoSampleProvider(input);
            }
            throw new NotImplementedException("Not yet implemented this channel count conversion");
        }

        public void StopPlaySound()
        {
            Instance.mixer.RemoveAllMixerInputs();
        }

        private void AddMixerInput(ISampleProvider input)
        {
            mixer.AddMixerInput(ConvertToRightChannelCount(input));
        }

        public void Dispose()
        {
            outputDevice.Dispose();
        }
    }
}
