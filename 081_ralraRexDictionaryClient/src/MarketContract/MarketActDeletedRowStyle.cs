/*
 * Grid cell style that paints any row with a deletion date red, covering the background and the
 * focused cell and row colours.
 */
using System;
using System.Drawing;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MarketContract
{
    using CoreUtils = ralraRex.MetaData.Core.Utils;
    public class MarketActDeletedRowStyle : ICellStyle
    {
        public void SetCellStyle(DataRow row, string fieldName, CellStyleEventArgs e)
        {
            var dateDeleted = CoreUtils.GetDate(row, "date_deleted");
            // DateTime.MinValue from GetDate is treated as "no deletion date", so only rows with a
            // real date are styled.
            if (dateDeleted != DateTime.MinValue)
            {
                SetDeletedStyle(e);
            }
        }

        private void SetDeletedStyle(CellStyleEventArgs e)
        {
            e.BackColor = Color.Red;
            e.FocusedCellForeColor = Color.Red;
            e.FocusedRowBackColor = Color.Red;
        }
    }
}
