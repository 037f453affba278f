/*
 * Row style rule that paints cheques whose DOCUMENT_STATE is DEL red, both as text colour and as
 * selected-row background; other rows keep their style unchanged.
 */
using System.Drawing;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core
{
    public class ChequeDeletedRowStyle : IRowStyle
    {
        #region IRowStyle Members

        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            if (Utils.GetString(row, "DOCUMENT_STATE") == "DEL")
            {
                rowStyle.ForeColor = Color.Red;
                rowStyle.SelectedBackColor = Color.Red;
            }
        }

        #endregion
    }
}
