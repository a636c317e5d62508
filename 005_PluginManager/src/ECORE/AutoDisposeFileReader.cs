namespace PluginManager.ECORE
{
    using NAudio.Wave;

    /// <summary>
    /// Wraps a file reader so it closes itself once drained, letting the mixer drop it without the
    /// caller tracking it.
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
            // Fewer samples than asked for means end of file, and the mixer removes the input after
            // such a read; the reader is disposed here and later reads return 0 without touching it.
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
