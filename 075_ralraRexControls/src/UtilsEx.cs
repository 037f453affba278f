using DevExpress.XtraGrid.Views.Base;

namespace ralraRex.Controls
{
    /// <summary>
    /// Помощники сеток ralraRexGridEdit и ralraRexGridEditEx.
    /// </summary>
    public static class UtilsEx
    {
        /// <summary>
        /// Объект строки, выделенной в представлении (первой из выделенных, иначе строки с
        /// фокусом); null, если такой строки нет.
        /// </summary>
        public static object SelectedObject(ColumnView view)
        {
            int[] selected = view.GetSelectedRows();
            int rowHandle = selected != null && selected.Length > 0 ? selected[0] : view.FocusedRowHandle;
            return view.GetRow(rowHandle);
        }
    }
}
