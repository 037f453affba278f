/*
 * Holds one DevExpress grid column, assigned in the constructor through a public, writable field.
 */
using DevExpress.XtraGrid.Columns;

namespace ralraRex.Dictionary.Client.MarketContract.TableEditorItems
{
    class MenuColumnInfo
    {
        public GridColumn Column;

        public MenuColumnInfo(GridColumn column)
        {
            Column = column;
        }
    }
}
