/*
 * Colours price rows: rows with a DELETED value are red, and other rows with a negative
 * ID_REGISTER_PRICE are gray.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.Goods
{
    public class RegisterPriceRowStyle : IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            bool is_deleted = row["DELETED"] != DBNull.Value;
            // Deleted takes precedence over new, and rows matching neither keep their colours. All
            // three foreground colours are set so the mark still shows when the row is selected.
            if (is_deleted)
                rowStyle.ForeColor = rowStyle.SelectedForeColor = rowStyle.SelectedCellForeColor = Color.Red;
            else
            {
                bool is_new = Utils.GetLong(row["ID_REGISTER_PRICE"]) < 0;
                if (is_new)
                    rowStyle.ForeColor = rowStyle.SelectedForeColor = rowStyle.SelectedCellForeColor = Color.Gray;
            }
        }
    }
}
