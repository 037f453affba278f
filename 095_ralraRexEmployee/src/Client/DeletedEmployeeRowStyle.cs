/*
 * Marks employee grid rows in red text, both normal and selected, when their DATE_DELETED value is
 * anything other than DateTime.MinValue, the value read here as "not deleted".
 */
using System.Drawing;

using ralraRex.MetaData.Core;

namespace ralraRex.Employee.Client
{
    public class DeletedEmployeeRowStyle : IRowStyle 
    {
        #region IRowStyle Members

        public void SetRowStyle(System.Data.DataRow row, RowStyleEvent rowStyle)
        {
            System.DateTime dDel = Utils.GetDate(row, "DATE_DELETED");

            if (dDel != System.DateTime.MinValue) 
            {
                // Both colours are set so that selecting the row does not hide the marking.
                rowStyle.SelectedForeColor = Color.Red;
                rowStyle.ForeColor = Color.Red;
            }
        }
        #endregion
    }
}
