/*
 * Loads an image file named by a bound path string into a BitmapImage for display. A missing or
 * empty path gives null, and IO failures are reported through the shared error handler.
 */
using System;
using System.Globalization;
using PluginDesigner;

namespace PluginDesigner.Converters
{
    public class StringToImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = null;

            string valString = value as string;

            // The file is checked for existence first, so a missing file gives null without an
            // error being reported.
            if (!string.IsNullOrEmpty(valString) && System.IO.File.Exists(valString))
            {
                try
                {
                    using (System.IO.FileStream imageStream = System.IO.File.OpenRead(valString))
                    {
                        System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
                        image.BeginInit();
                        // Ignoring the embedded colour profile lets images with unusual profiles
                        // load without colour conversion.
                        image.CreateOptions |= System.Windows.Media.Imaging.BitmapCreateOptions.IgnoreColorProfile;
                        // OnLoad reads the whole image during EndInit, so the using block can
                        // close the file stream without breaking the image.
                        image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                        image.StreamSource = imageStream;
                        image.EndInit();
                        retVal = image;
                    }
                }
                catch (System.IO.IOException except)
                {
                    // Only IOException is caught, and the method then returns null.
                    Globals.Errors.IOError(except.Message, valString);
                }
            }

            return retVal;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
