/*
 * Loads an image file and redraws it onto a new 128×128 bitmap with high-quality bicubic settings.
 * The image is stretched to that square without keeping its aspect ratio. The source's DPI carries
 * over to the result, the source image is disposed, and the caller owns the returned Bitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace PluginManager.Helpers
{
    public class ImageHelper
    {
        public static Bitmap ResizeImage(string imagePath)
        {
            using (var oldImage = Image.FromFile(imagePath))
            {
                var newRect = new Rectangle(0, 0, 128, 128);
                var newImage = new Bitmap(128, 128);
                newImage.SetResolution(oldImage.HorizontalResolution, oldImage.VerticalResolution);

                using (var g = Graphics.FromImage(newImage))
                {
                    g.CompositingMode = CompositingMode.SourceCopy;
                    g.CompositingQuality = CompositingQuality.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    using (var wrapMode = new ImageAttributes())
                    {
                        // TileFlipXY mirrors edge pixels while sampling, so the resize does not
                        // blend a faint border of outside pixels into the edges.
                        wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                        g.DrawImage(oldImage, newRect, 0, 0, oldImage.Width, oldImage.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }
                return newImage;
            }
        }
    }
}
