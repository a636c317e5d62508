/*
 * Plays sound files through one output device that stays open, by adding each file as an input to
 * a float mixer. Each input frees its file when it ends, and StopPlaySound removes all inputs at
 * once.
 */
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;

namespace TorvoTra.ECORE
{
    public class AudioPlaybackEngine : IDisposable
    {
        public static readonly AudioPlaybackEngine Instance = new AudioPlaybackEngine(44100, 2);
        private readonly IWavePlayer _outputDevice;
        private readonly MixingSampleProvider _mixer;

        public AudioPlaybackEngine(int sampleRate = 44100, int channelCount = 2)
        {
            _outputDevice = new WaveOutEvent();
            _mixer = new MixingSampleProvider(WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, channelCount));
            // With ReadFully set, the mixer returns silence instead of ending when it has no
            // inputs, so the device keeps playing and later sounds can still be added.
            _mixer.ReadFully = true;
            _outputDevice.Init(_mixer);
            _outputDevice.Play();
        }

        public void PlaySound(string fileName)
        {
            var input = new AudioFileReader(fileName);
            AddMixerInput(new AutoDisposeFileReader(input));
            // The volume setting is on a 0 to 100 scale, so 50 becomes 0.5.
            input.Volume = DalteviaMain.Settings.DalteviaVoiceVol / 100f;
        }

        private ISampleProvider ConvertToRightChannelCount(ISampleProvider input)
        {
            if (input.WaveFormat.Channels == _mixer.WaveFormat.Channels)
            {
                return input;
            }
            if (input.WaveFormat.Channels == 1 && _mixer.WaveFormat.Channels == 2)
            {
                return new MonoToStereoSampleProvider(input);
            }
            throw new NotImplementedException("Unsupported channel count conversion");
        }

        public void StopPlaySound()
        {
            // This clears the mixer of the static Instance, not the mixer of the object it is
            // called on.
            Instance._mixer.RemoveAllMixerInputs();
        }

        private void AddMixerInput(ISampleProvider input)
        {
            _mixer.AddMixerInput(ConvertToRightChannelCount(input));
        }

        public void Dispose()
        {
            _outputDevice.Dispose();
        }
    }
}
