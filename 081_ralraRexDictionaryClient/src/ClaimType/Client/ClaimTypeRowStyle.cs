/*
 * Colours a grid row's text red whenever its DATE_DELETED column holds any value. Rows with a null
 * DATE_DELETED keep the default style.
 */
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ClaimType.Client
{
    public class ClaimTypeRowStyle : IRowStyle
    {
        #region IRowStyle Members

        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            if (!row.IsNull("DATE_DELETED"))
            {
                rowStyle.ForeColor = Color.Red;
            }
        }

        #endregion
    }
}
