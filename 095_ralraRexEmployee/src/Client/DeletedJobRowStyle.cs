/*
 * Colours job rows red, in both normal and selected states, whenever the date read from
 * DATE_DELETED differs from DateTime.MinValue.
 */
using System.Drawing;

using ralraRex.MetaData.Core;

namespace ralraRex.Employee.Client
{
    public class DeletedJobRowStyle : IRowStyle 
    {
        #region IRowStyle Members

        public void SetRowStyle(System.Data.DataRow row, RowStyleEvent rowStyle)
        {
            System.DateTime dDel = Utils.GetDate(row, "DATE_DELETED");

            // MinValue is the only value read as "not deleted" here.
            if (dDel != System.DateTime.MinValue) 
            {
                rowStyle.SelectedForeColor = Color.Red;
                rowStyle.ForeColor = Color.Red;
            }
        }
        #endregion
    }
}
