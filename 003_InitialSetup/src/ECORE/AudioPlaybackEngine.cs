using System;
using InitialSetup.ECORE;
using InitialSetup.Globals;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace InitialSetup.ECORE
{
    /// <summary>
    ///     Implements the audio playback class
    /// </summary>
    public class AudioPlaybackEngine : IDisposable
    {
        /// <summary>
        ///     The instance
        /// </summary>
        public static readonly AudioPlaybackEngine Instance =
            new AudioPlaybackEngine(44100, 2);
        /// <summary>
        /// Created and started once in the constructor, so output runs from construction until
        /// Dispose.
        /// </summary>
        private readonly IWavePlayer fwaveOutDevice;

        private readonly MixingSampleProvider mixer;

        /// <summary>
        /// The mixer's format fixes what every input must match; inputs with other channel counts
        /// are converted or rejected.
        /// </summary>
        public AudioPlaybackEngine(int sampleRate = 44100, int channelCount = 2)
        {
            fwaveOutDevice = new WaveOutEvent();
            // ReadFully keeps the mixer returning silence when it has no inputs, so the output
            // device never stops on its own.
            mixer = new MixingSampleProvider(
                WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, channelCount))
            {
                ReadFully = true
            };
            fwaveOutDevice.Init(mixer);
            fwaveOutDevice.Play();
        }

        /// <summary>
        ///     Plays the sound.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void PlaySound(string fileName)
        {
            // Throws if the file is missing or unreadable; nothing is added to the mixer in that
            // case.
            var input = new AudioFileReader(fileName);
            AddMixerInput(new AutoDisposeFileReader(input));
            // Volume is set after the input is added, so the first buffer may play at full level;
            // DalteviaVoiceVol 50 gives 0.5.
            input.Volume = (float) ESharedMethods.Settings.DalteviaVoiceVol / 100f;
        }

        private ISampleProvider ConvertToRightChannelCount(ISampleProvider input)
        {
            // Only the channel count is matched here; the mixer still requires the input's sample
            // rate to equal its own.
            if (input.WaveFormat.Channels == mixer.WaveFormat.Channels)
                return input;
            if (input.WaveFormat.Channels == 1 && mixer.WaveFormat.Channels == 2)
                return new MonoToStereoSampleProvider(input);
            // Only mono to stereo is supported; any other mismatch throws before the input reaches
            // the mixer.
            throw new NotImplementedException(a.i.섺셻());
        }


        /// <summary>
        ///     Stops the play sound.
        /// </summary>
        public void StopPlaySound()
        {
            // Works on the shared Instance, not this object, so it silences the singleton even
            // when called on another engine.
            Instance.mixer.RemoveAllMixerInputs();
        }

        private void AddMixerInput(ISampleProvider input)
        {
            mixer.AddMixerInput(ConvertToRightChannelCount(input));
        }

        /// <summary>
        /// Only the output device is released; readers still in the mixer are not disposed here.
        /// </summary>
        public void Dispose()
        {
            fwaveOutDevice.Dispose();
        }
    }
}
