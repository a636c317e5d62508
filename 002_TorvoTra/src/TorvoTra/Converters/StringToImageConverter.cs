/*
 * Loads the image file named by a bound path string into a fully decoded WPF bitmap, so the file
 * is closed straight after reading. An IOException is reported with the path, and null is
 * returned.
 */
using System.Windows.Data;
using System;
using System.Windows.Media.Imaging;
using System.IO;
using System.Globalization;
using System.Windows;
using TorvoTra.Diagnostics;

namespace TorvoTra.Converters
{
    public class StringToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BitmapImage bi3 = null;
            if (value is string pathName && !string.IsNullOrEmpty(pathName))
            {
                try
                {
                    using (FileStream fileStream = File.OpenRead(pathName))
                    {
                        BitmapImage bi = new BitmapImage();
                        bi.BeginInit();
                        bi.CreateOptions |= BitmapCreateOptions.IgnoreColorProfile;
                        // OnLoad makes EndInit decode the whole stream at once, so the bitmap
                        // stays usable after the using block disposes the file stream.
                        bi.CacheOption = BitmapCacheOption.OnLoad;
                        bi.StreamSource = fileStream;
                        bi.EndInit();
                        bi3 = bi;
                    }
                }
                catch (IOException ex)
                {
                    // Only IOException is handled here. Any other exception from opening or
                    // decoding the file propagates to the caller.
                    ErrorReporter.IOError(ex.Message, pathName);
                }
            }
            // Null is returned for a non-string value, an empty path, or a failed read.
            return bi3;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
