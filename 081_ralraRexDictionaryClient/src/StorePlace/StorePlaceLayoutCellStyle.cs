/*
 * Grid cell styling for layout schemes: rows whose DATE_DELETED is set are painted red, others
 * keep the default look.
 */
using ralraRex.MetaData.Core;
using System.Data;
using System.Drawing;

namespace ralraRex.Dictionary.Client.StorePlace
{
    public class StorePlaceLayoutCellStyle : ICellStyle
    {
        public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e)
        {
            SetDeletedCellStyle(row, e);
        }

        /// <summary>
        /// Установка стиля для удаленной строки
        /// </summary>
        /// <param name="row"></param>
        /// <param name="e"></param>
        private void SetDeletedCellStyle(DataRow row, CellStyleEventArgs e)
        {
            var dateDeleted = Utils.GetDate(row, "DATE_DELETED");

            // MinValue counts as not deleted, the same test the Delete and Restore actions use to
            // enable themselves.
            if (dateDeleted == System.DateTime.MinValue)
                return;

            e.ForeColor = Color.Red;
            e.FocusedRowBackColor = Color.Red;
            e.FocusedCellForeColor = Color.Red;
        }
    }
}
