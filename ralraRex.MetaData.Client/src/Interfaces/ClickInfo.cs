using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace ralraRex.MetaData.Interfaces
{
    /// <summary>
    /// Ячейка таблицы, по которой щёлкнули (для команд контекстного меню).
    /// </summary>
    public class ClickInfo
    {
        public GridView gridView { get; set; }

        public GridColumn Column { get; set; }

        public int RowHandle { get; set; }

        /// <summary>Номер строки в источнике данных.</summary>
        public int DataRowIndex { get; set; }
    }
}
