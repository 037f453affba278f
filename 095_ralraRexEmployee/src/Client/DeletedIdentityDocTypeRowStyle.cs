/*
 * Marks identity document type rows in red text when DATE_DELETED holds a real date, meaning any
 * value except DateTime.MinValue, which counts as not deleted.
 */
using System.Drawing;

using ralraRex.MetaData.Core;

namespace ralraRex.Employee.Client
{
    public class DeletedIdentityDocTypeRowStyle : IRowStyle 
    {
        #region IRowStyle Members

        public void SetRowStyle(System.Data.DataRow row, RowStyleEvent rowStyle)
        {
            System.DateTime dDel = Utils.GetDate(row, "DATE_DELETED");

            if (dDel != System.DateTime.MinValue) 
            {
                // The selected colour is also red so that the highlight keeps the deleted look.
                rowStyle.SelectedForeColor = Color.Red;
                rowStyle.ForeColor = Color.Red;
            }
        }
        #endregion
    }
}
