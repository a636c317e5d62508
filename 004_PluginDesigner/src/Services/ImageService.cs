/*
 * Scales an image to an exact width and height with high-quality drawing settings; the aspect
 * ratio is not kept, so a 200x100 source drawn into 64x64 is squeezed horizontally.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace PluginDesigner.Services
{
    public class ImageService
    {
        public Bitmap ResizeImage(System.Drawing.Image image ,int width, int height)
        {
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap destImage = new Bitmap(width, height);

            // Copies the source DPI so the result reports the same resolution.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy replaces destination pixels instead of blending with them.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (ImageAttributes wrapMode = new ImageAttributes())
                {
                    // Mirroring at the edges gives the interpolation pixels to sample beyond the
                    // source bounds, avoiding a faint border.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }
            // The caller owns the returned bitmap.
            return destImage;
        }

    }
}
