// Part of the Aspose.Cells replacement on NPOI: copies a cell style into another workbook (NPOI clones a
// style only between workbooks of one format; across formats the visible settings are copied one by one).
using System;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    internal static class StyleCopier
    {
        public static void Copy(IWorkbook sourceBook, ICellStyle source, IWorkbook targetBook, ICellStyle target)
        {
            if (sourceBook.GetType() == targetBook.GetType())
            {
                target.CloneStyleFrom(source);
                return;
            }
            target.Alignment = source.Alignment;
            target.VerticalAlignment = source.VerticalAlignment;
            target.WrapText = source.WrapText;
            target.Rotation = source.Rotation;
            target.Indention = source.Indention;
            target.BorderTop = source.BorderTop;
            target.BorderBottom = source.BorderBottom;
            target.BorderLeft = source.BorderLeft;
            target.BorderRight = source.BorderRight;
            target.DataFormat = targetBook.CreateDataFormat().GetFormat(source.GetDataFormatString());

            IFont sourceFont = source.GetFont(sourceBook);
            IFont font = targetBook.CreateFont();
            font.FontName = sourceFont.FontName;
            font.FontHeightInPoints = sourceFont.FontHeightInPoints;
            font.Boldweight = sourceFont.Boldweight;
            font.IsItalic = sourceFont.IsItalic;
            font.Underline = sourceFont.Underline;
            font.IsStrikeout = sourceFont.IsStrikeout;
            target.SetFont(font);
        }
    }
}
