// Replacement for Aspose.Cells' Picture, on NPOI: a picture on a sheet, anchored to cells.
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Picture
    {
        private readonly IClientAnchor _anchor;

        internal Picture(IClientAnchor anchor)
        {
            _anchor = anchor;
        }

        /// <summary>
        /// Stretches the picture from the upper-left corner of the first cell to the upper-left
        /// corner of the lower-right one.
        /// </summary>
        public void Move(int upperLeftRow, int upperLeftColumn, int lowerRightRow, int lowerRightColumn)
        {
            _anchor.Row1 = upperLeftRow;
            _anchor.Col1 = upperLeftColumn;
            _anchor.Row2 = lowerRightRow;
            _anchor.Col2 = lowerRightColumn;
            _anchor.Dx1 = 0;
            _anchor.Dy1 = 0;
            _anchor.Dx2 = 0;
            _anchor.Dy2 = 0;
        }
    }
}
