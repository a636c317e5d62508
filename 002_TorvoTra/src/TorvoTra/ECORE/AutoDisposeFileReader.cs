using NAudio.Wave;

namespace TorvoTra.ECORE
{
    /// <summary>
    /// Disposes the wrapped file reader when it reaches the end, so sounds that play to the end
    /// free their files without the caller doing anything.
    /// </summary>
    internal class AutoDisposeFileReader : ISampleProvider
    {
        private readonly AudioFileReader _audioFileReader;
        private bool _isDisposed;

        public AutoDisposeFileReader(AudioFileReader audioFileReader)
        {
            _audioFileReader = audioFileReader;
            WaveFormat = audioFileReader.WaveFormat;
        }

        public int Read(float[] buffer, int offset, int count)
        {
            if (_isDisposed)
                return 0;
            var read = _audioFileReader.Read(buffer, offset, count);
            // A read shorter than requested signals the end, and from then on every read returns 0,
            // which lets the mixer remove this input.
            if (read < count)
            {
                _audioFileReader.Dispose();
                _isDisposed = true;
            }
            return read;
        }

        public WaveFormat WaveFormat { get; private set; }
    }
}
