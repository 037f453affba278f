/*
 * Colours a grid row red when its DATE_DELETED value is set. The field name passed in is ignored,
 * so every cell of such a row gets the same style.
 */
using System;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.SyteTor.Client
{
    public class SyteTorCellStyle : ICellStyle
    {
        #region ICellStyle Members

        public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e)
        {
            SetDeletedCellStyle(row, e);
        }
        private void SetDeletedCellStyle(DataRow row, CellStyleEventArgs e)
        {
            DateTime dt = Utils.GetDate(row, "DATE_DELETED");
            // When Utils.GetDate yields DateTime.MinValue, the event args are left exactly as they
            // came.
            if(dt == DateTime.MinValue)return;
            e.ForeColor = System.Drawing.Color.Red;
            e.FocusedRowBackColor = System.Drawing.Color.Red;
            e.FocusedCellForeColor = System.Drawing.Color.Red;
        }
        
        #endregion
    }
}
