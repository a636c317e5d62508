// Stand-in for QuestPDF (a PDF layout engine; not served by any registry): the document, container and
// text-style types that a document is composed with.
namespace QuestPDF.Drawing
{
    public class DocumentMetadata
    {
        public static DocumentMetadata Default => new DocumentMetadata();
    }
}

namespace QuestPDF.Infrastructure
{
    using QuestPDF.Drawing;

    public interface IDocument
    {
        DocumentMetadata GetMetadata();
        void Compose(IDocumentContainer container);
    }

    public interface IDocumentContainer
    {
    }

    /// <summary>A place in the document that content is composed into.</summary>
    public interface IContainer
    {
    }

    public enum Unit
    {
        Point,
    }

    /// <summary>Size, weight and colour of text; a style only overrides what it sets.</summary>
    public class TextStyle
    {
        public static TextStyle Default => new TextStyle();

        internal float? Size { get; set; }
        internal bool? IsBold { get; set; }
        internal string Color { get; set; }

        internal TextStyle With(float? size = null, bool? bold = null, string color = null) => new TextStyle
        {
            Size = size ?? Size,
            IsBold = bold ?? IsBold,
            Color = color ?? Color,
        };

        internal TextStyle Over(TextStyle parent) => parent.With(Size, IsBold, Color);
    }
}

namespace QuestPDF.Helpers
{
    public class PageSize
    {
        public PageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }
        public float Height { get; }

        public PageSize Landscape() => new PageSize(System.Math.Max(Width, Height), System.Math.Min(Width, Height));
    }

    public static class PageSizes
    {
        public static PageSize A4 => new PageSize(595.4f, 842f);
    }

    /// <summary>The Material palette shades that the documents use, as hex colours.</summary>
    public static class Colors
    {
        public const string Black = "#000000";

        public static class Amber { public const string Lighten3 = "#FFE082"; }
        public static class Blue { public const string Medium = "#2196F3"; public const string Lighten3 = "#90CAF9"; public const string Accent2 = "#448AFF"; }
        public static class BlueGrey { public const string Lighten3 = "#B0BEC5"; }
        public static class Brown { public const string Lighten3 = "#BCAAA4"; }
        public static class Cyan { public const string Lighten4 = "#B2EBF2"; public const string Accent1 = "#84FFFF"; }
        public static class DeepOrange { public const string Lighten3 = "#FFAB91"; }
        public static class DeepPurple { public const string Lighten3 = "#B39DDB"; }
        public static class Green { public const string Lighten4 = "#C8E6C9"; }
        public static class Grey { public const string Lighten2 = "#E0E0E0"; public const string Lighten4 = "#F5F5F5"; }
        public static class Orange { public const string Lighten3 = "#FFCC80"; }
        public static class Pink { public const string Lighten3 = "#F48FB1"; }
        public static class Purple { public const string Lighten3 = "#CE93D8"; public const string Lighten4 = "#E1BEE7"; }
        public static class Red { public const string Medium = "#F44336"; public const string Lighten3 = "#EF9A9A"; }
        public static class Teal { public const string Lighten3 = "#80CBC4"; }
    }
}
