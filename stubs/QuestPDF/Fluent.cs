// Stand-in for QuestPDF (a PDF layout engine; not served by any registry): the fluent composition API.
// Composing collects the document's text elements in order; boxes, borders, sizes, alignment and
// images only shape the layout and are not drawn.
using System;
using System.Collections.Generic;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent
{
    internal class TextLine
    {
        // Each part is literal text, or null for the current page number, or "\0" for the page count.
        internal readonly List<string> Parts = new List<string>();
        internal TextStyle Style;
        internal const string TotalPagesMark = "\0";
    }

    internal class Container : IContainer
    {
        internal Container(List<TextLine> lines, TextStyle style)
        {
            Lines = lines;
            Style = style;
        }

        internal readonly List<TextLine> Lines;
        internal readonly TextStyle Style;
    }

    internal class DocumentContainer : IDocumentContainer
    {
        internal readonly List<PageDescriptor> Pages = new List<PageDescriptor>();
    }

    public class PageDescriptor
    {
        internal PageSize PageSize = PageSizes.A4;
        internal float PageMargin;
        internal readonly List<TextLine> HeaderLines = new List<TextLine>();
        internal readonly List<TextLine> ContentLines = new List<TextLine>();
        internal readonly List<TextLine> FooterLines = new List<TextLine>();

        public void Size(PageSize pageSize) => PageSize = pageSize;
        public void Margin(float value) => PageMargin = value;
        public IContainer Header() => new Container(HeaderLines, TextStyle.Default);
        public IContainer Content() => new Container(ContentLines, TextStyle.Default);
        public IContainer Footer() => new Container(FooterLines, TextStyle.Default);
    }

    public class RowDescriptor
    {
        private readonly Container container;
        internal RowDescriptor(Container container) => this.container = container;
        public IContainer RelativeItem(float size = 1) => container;
        public IContainer ConstantItem(float size) => container;
    }

    public class ColumnDescriptor
    {
        private readonly Container container;
        internal ColumnDescriptor(Container container) => this.container = container;
        public IContainer Item() => container;
    }

    public class DecorationDescriptor
    {
        private readonly Container container;
        internal DecorationDescriptor(Container container) => this.container = container;
        public IContainer Content() => container;
    }

    public class TableColumnsDefinitionDescriptor
    {
        public void ConstantColumn(float width) { }
        public void RelativeColumn(float width = 1) { }
    }

    public class TableCellDescriptor
    {
        private readonly Container container;
        internal TableCellDescriptor(Container container) => this.container = container;
        public IContainer Cell() => container;
    }

    public class TableDescriptor
    {
        private readonly Container container;
        internal TableDescriptor(Container container) => this.container = container;
        public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler) => handler(new TableColumnsDefinitionDescriptor());
        public void Header(Action<TableCellDescriptor> handler) => handler(new TableCellDescriptor(container));
        public IContainer Cell() => container;
    }

    public class TextSpanDescriptor
    {
        private readonly TextLine line;
        internal TextSpanDescriptor(TextLine line) => this.line = line;

        public TextSpanDescriptor Style(TextStyle style)
        {
            line.Style = style.Over(line.Style);
            return this;
        }
    }

    public class TextDescriptor
    {
        internal readonly TextLine Line;
        internal TextDescriptor(TextLine line) => Line = line;
        public void Span(string text) => Line.Parts.Add(text ?? string.Empty);
        public void CurrentPageNumber() => Line.Parts.Add(null);
        public void TotalPages() => Line.Parts.Add(TextLine.TotalPagesMark);
    }

    public static class DocumentContainerExtensions
    {
        public static void Page(this IDocumentContainer document, Action<PageDescriptor> handler)
        {
            var page = new PageDescriptor();
            handler(page);
            ((DocumentContainer)document).Pages.Add(page);
        }
    }

    public static class TextStyleExtensions
    {
        public static TextStyle FontSize(this TextStyle style, float value) => style.With(size: value);
        public static TextStyle FontColor(this TextStyle style, string color) => style.With(color: color);
        public static TextStyle Bold(this TextStyle style) => style.With(bold: true);
        // The PDF fonts have two weights here: semi-bold is drawn bold.
        public static TextStyle SemiBold(this TextStyle style) => style.With(bold: true);
    }

    public static class ContainerExtensions
    {
        private static Container C(IContainer container) => (Container)container;

        public static void Element(this IContainer container, Action<IContainer> handler) => handler(container);
        public static IContainer Element(this IContainer container, Func<IContainer, IContainer> handler) => handler(container);

        public static IContainer DefaultTextStyle(this IContainer container, Func<TextStyle, TextStyle> handler) =>
            new Container(C(container).Lines, handler(TextStyle.Default).Over(C(container).Style));

        public static IContainer Background(this IContainer container, string color) => container;
        public static IContainer Border(this IContainer container, float value) => container;
        public static IContainer BorderColor(this IContainer container, string color) => container;
        public static IContainer MinHeight(this IContainer container, float value) => container;
        public static IContainer Height(this IContainer container, float value, Unit unit = Unit.Point) => container;
        public static IContainer Width(this IContainer container, float value, Unit unit = Unit.Point) => container;
        public static IContainer Padding(this IContainer container, float value) => container;
        public static IContainer AlignLeft(this IContainer container) => container;
        public static IContainer AlignCenter(this IContainer container) => container;
        public static IContainer AlignRight(this IContainer container) => container;
        public static IContainer AlignMiddle(this IContainer container) => container;

        public static void Image(this IContainer container, string filePath) { }

        public static void Row(this IContainer container, Action<RowDescriptor> handler) => handler(new RowDescriptor(C(container)));
        public static void Column(this IContainer container, Action<ColumnDescriptor> handler) => handler(new ColumnDescriptor(C(container)));
        public static void Decoration(this IContainer container, Action<DecorationDescriptor> handler) => handler(new DecorationDescriptor(C(container)));
        public static void Table(this IContainer container, Action<TableDescriptor> handler) => handler(new TableDescriptor(C(container)));

        public static TextSpanDescriptor Text(this IContainer container, string text)
        {
            var line = new TextLine { Style = C(container).Style };
            line.Parts.Add(text ?? string.Empty);
            C(container).Lines.Add(line);
            return new TextSpanDescriptor(line);
        }

        public static void Text(this IContainer container, Action<TextDescriptor> content)
        {
            var line = new TextLine { Style = C(container).Style };
            content(new TextDescriptor(line));
            C(container).Lines.Add(line);
        }
    }
}
