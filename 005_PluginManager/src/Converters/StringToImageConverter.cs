/*
 * Turns an image file path bound from a view into a BitmapImage. It returns null when the value is
 * not a non-empty string or names no existing file. It also returns null when decoding throws
 * FileFormatException, which is reported through GlobalErrors.IOError. Other exceptions are not
 * caught here, and ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.IO;
using GlobalErrors = Dot.Errors.GlobalErrors;

namespace PluginManager.Converters
{
    public class StringToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapImage bitmapImage = null;
            string ImageFilePath = value as string;
            if (!string.IsNullOrEmpty(ImageFilePath))
            {
                if (File.Exists(ImageFilePath))
                {
                    try
                    {
                        using (System.IO.FileStream stream = File.OpenRead(ImageFilePath))
                        {
                            BitmapImage bitmap = new BitmapImage();
                            bitmap.BeginInit();
                            bitmap.CreateOptions |= BitmapCreateOptions.IgnoreColorProfile;
                            // OnLoad decodes the whole image inside EndInit, so the bitmap stays
                            // usable after the using block closes the stream, and the file is not
                            // left open.
                            bitmap.CacheOption = BitmapCacheOption.OnLoad;
                            bitmap.StreamSource = stream;
                            bitmap.EndInit();
                            bitmapImage = bitmap;
                        }
                    }
                    catch (System.IO.FileFormatException fe)
                    {
                        GlobalErrors.IOError(fe.Message, ImageFilePath);
                    }
                }
            }
            return bitmapImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
