// Replacement for Aspose.Cells' Font, on NPOI: the font of one cell's style.
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Font
    {
        private readonly Style _style;

        internal Font(Style style)
        {
            _style = style;
        }

        /// <summary>
        /// Size in points.
        /// </summary>
        public int Size
        {
            get { return (int)_style.Current.GetFont(_style.Book).FontHeightInPoints; }
            set { _style.Change("font size " + value, style => style.SetFont(Resized(_style.Book, style.GetFont(_style.Book), value))); }
        }

        private static IFont Resized(IWorkbook book, IFont font, int size)
        {
            IFont resized = book.CreateFont();
            resized.FontName = font.FontName;
            resized.FontHeightInPoints = (short)size;
            resized.Boldweight = font.Boldweight;
            resized.IsItalic = font.IsItalic;
            resized.Underline = font.Underline;
            resized.IsStrikeout = font.IsStrikeout;
            resized.TypeOffset = font.TypeOffset;
            resized.Color = font.Color;
            resized.Charset = font.Charset;
            return resized;
        }
    }
}
