/*
 * Row style that paints a metro row's text and selection red when its DATE_DELETED holds any value
 * other than DateTime.MinValue.
 */
using System;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    public class InternetOrderMetroDeletedRowStyle : IRowStyle
    {
        #region IRowStyle Members

        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            bool _isDeleted = Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;

            // Nothing is set for live rows.
            if (_isDeleted)
            {
                rowStyle.ForeColor = Color.Red;
                rowStyle.SelectedBackColor = Color.Red;
                rowStyle.SelectedCellForeColor = Color.Red;
            }
        }
        #endregion
    }
}
