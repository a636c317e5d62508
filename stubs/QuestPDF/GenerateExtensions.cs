// Stand-in for QuestPDF (a PDF layout engine; not served by any registry): writes the composed text to a
// PDF through PDFsharp, one text element per line (wrapped at the margin), header lines at the top and
// footer lines at the bottom of each page, and a new page when the content reaches the footer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent
{
    public static class GenerateExtensions
    {
        private const string FontFamily = "Arial";
        private const float DefaultFontSize = 12;

        public static void GeneratePdf(this IDocument document, string filePath)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.UseWindowsFontsUnderWindows = true;
            if (GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new BundledFontResolver();

            var container = new DocumentContainer();
            document.Compose(container);
            var pdf = new PdfDocument();
            var footers = new List<(PdfPage Page, PageDescriptor Layout)>();

            foreach (var layout in container.Pages)
            {
                XGraphics gfx = null;
                double y = 0, bottom = 0;
                void NewPage()
                {
                    gfx?.Dispose();
                    var page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(layout.PageSize.Width);
                    page.Height = XUnit.FromPoint(layout.PageSize.Height);
                    footers.Add((page, layout));
                    gfx = XGraphics.FromPdfPage(page);
                    y = layout.PageMargin;
                    foreach (var line in layout.HeaderLines)
                        y = Draw(gfx, layout, line, y, pdf.PageCount, 0);
                    bottom = layout.PageSize.Height - layout.PageMargin
                             - layout.FooterLines.Sum(l => Wrap(gfx, layout, l, 0, 0).Count * Font(l).GetHeight());
                }

                NewPage();
                foreach (var line in layout.ContentLines)
                {
                    var font = Font(line);
                    foreach (var text in Wrap(gfx, layout, line, pdf.PageCount, 0))
                    {
                        if (y + font.GetHeight() > bottom) NewPage();
                        gfx.DrawString(text, font, Brush(line), layout.PageMargin, y, XStringFormats.TopLeft);
                        y += font.GetHeight();
                    }
                }
                gfx.Dispose();
            }

            // The page count is known only now, so the footers are drawn last.
            for (int i = 0; i < footers.Count; i++)
            {
                var (page, layout) = footers[i];
                using (var gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                {
                    double height = layout.FooterLines.Sum(l => Wrap(gfx, layout, l, i + 1, footers.Count).Count * Font(l).GetHeight());
                    double y = layout.PageSize.Height - layout.PageMargin - height;
                    foreach (var line in layout.FooterLines)
                        y = Draw(gfx, layout, line, y, i + 1, footers.Count);
                }
            }
            pdf.Save(filePath);
        }

        private static double Draw(XGraphics gfx, PageDescriptor layout, TextLine line, double y, int page, int total)
        {
            var font = Font(line);
            foreach (var text in Wrap(gfx, layout, line, page, total))
            {
                gfx.DrawString(text, font, Brush(line), layout.PageMargin, y, XStringFormats.TopLeft);
                y += font.GetHeight();
            }
            return y;
        }

        /// <summary>The line's text split into pieces that fit between the margins; none for an empty element.</summary>
        private static List<string> Wrap(XGraphics gfx, PageDescriptor layout, TextLine line, int page, int total)
        {
            string text = string.Concat(line.Parts.Select(p => p == null ? page.ToString(CultureInfo.InvariantCulture)
                : p == TextLine.TotalPagesMark ? total.ToString(CultureInfo.InvariantCulture) : p));
            var font = Font(line);
            double width = layout.PageSize.Width - 2 * layout.PageMargin;
            var result = new List<string>();
            foreach (var paragraph in text.Replace("\r", "").Split('\n'))
            {
                string current = "";
                foreach (var word in paragraph.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string next = current.Length == 0 ? word : current + " " + word;
                    if (current.Length > 0 && gfx.MeasureString(next, font).Width > width)
                    {
                        result.Add(current);
                        next = word;
                    }
                    current = next;
                }
                if (current.Length > 0) result.Add(current);
            }
            return result;
        }

        private static XFont Font(TextLine line) =>
            new XFont(FontFamily, line.Style.Size ?? DefaultFontSize, line.Style.IsBold == true ? XFontStyleEx.Bold : XFontStyleEx.Regular);

        private static XBrush Brush(TextLine line)
        {
            string hex = (line.Style.Color ?? "#000000").TrimStart('#');
            uint argb = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length <= 6) argb |= 0xFF000000;
            return new XSolidBrush(XColor.FromArgb(unchecked((int)argb)));
        }

        /// <summary>Where the system has no such font, the Segoe WP faces that come with PDFsharp.</summary>
        private class BundledFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) =>
                new FontResolverInfo(bold ? "SegoeWPBold" : "SegoeWP");

            public byte[] GetFont(string faceName) =>
                faceName == "SegoeWPBold" ? PdfSharp.WPFonts.FontDataHelper.SegoeWPBold : PdfSharp.WPFonts.FontDataHelper.SegoeWP;
        }
    }
}
