using NAudio.Wave;

namespace InitialSetup.Globals
{
    /// <summary>
    ///     Implements the audio disposal class
    /// </summary>
    internal class AutoDisposeFileReader : ISampleProvider
    {
        /// <summary>
        /// Owned by this wrapper and disposed once playback reaches the end.
        /// </summary>
        private readonly AudioFileReader reader;
        private bool isDisposed;

        public AutoDisposeFileReader(AudioFileReader reader )
        {
            this.reader = reader;
            WaveFormat = reader.WaveFormat;
        }

        /// <summary>
        ///     Reads the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public int Read(float[] buffer, int offset, int count)
        {
            // After disposal returns 0, which tells the mixer to drop this input instead of
            // reading a disposed reader.
            if (isDisposed)
                return 0;
            int read = reader.Read(buffer, offset, count);
            // A read shorter than requested marks the end of the file, and the mixer removes the
            // input after it; the reader is disposed once and the flag blocks a second dispose.
            if (read < count)
            {
                reader.Dispose();
                isDisposed = true;
            }
            return read;
        }

        /// <summary>
        ///     Gets the wave format
        /// </summary>
        /// <value>
        ///     The wave format.
        /// </value>
        public WaveFormat WaveFormat { get; private set; }
    }
}
