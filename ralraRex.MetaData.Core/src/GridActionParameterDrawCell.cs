/*
 * Wraps the grid's cell draw event arguments in a GridActionParameter. Code that receives the base
 * parameter type can test for this subtype and reach the cell being drawn.
 */
using DevExpress.XtraGrid.Views.Base;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Параметр действия при отрисовке ячейки: аргументы события отрисовки таблицы.
    /// </summary>
    public class GridActionParameterDrawCell : GridActionParameter
    {
        private readonly RowCellCustomDrawEventArgs cellDrawParameter;

        public GridActionParameterDrawCell(RowCellCustomDrawEventArgs cellDrawParameter)
        {
            this.cellDrawParameter = cellDrawParameter;
        }

        public RowCellCustomDrawEventArgs CellDrawParameter
        {
            get { return cellDrawParameter; }
        }
    }
}
