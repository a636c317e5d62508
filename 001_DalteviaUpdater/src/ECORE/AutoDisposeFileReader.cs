namespace DalteviaUpdater.ECORE
{
    using NAudio.Wave;

    /// <summary>
    /// Wraps an AudioFileReader so it disposes itself once the data ends. After that, Read always
    /// returns 0 without touching the disposed reader.
    /// </summary>
    class AutoDisposeFileReader : ISampleProvider
    {
        private readonly AudioFileReader reader;
        private bool isDisposed;

        public AutoDisposeFileReader(AudioFileReader reader)
        {
            this.reader = reader;
            this.WaveFormat = reader.WaveFormat;
        }

        public int Read(float[] buffer, int offset, int count)
        {
            if (isDisposed)
                return 0;
            int read = reader.Read(buffer, offset, count);
            // A read shorter than requested marks the end of the file, and the mixer removes the
            // input after it.
            if (read < count)
            {
                reader.Dispose();
                isDisposed = true;
            }
            return read;
        }

        public WaveFormat WaveFormat { get; private set; }
    }
}
