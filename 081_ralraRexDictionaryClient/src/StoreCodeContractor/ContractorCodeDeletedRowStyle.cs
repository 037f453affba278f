/*
 * Colours a grid row red when its table has a DATE_DELETED column holding a non-DBNull value.
 */
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StoreCodeContractor
{
    internal class ContractorCodeDeletedRowStyle : IRowStyle 
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle){
            int DELETED_COLUMN = row.Table.Columns.IndexOf("DATE_DELETED");

            // IndexOf returns -1 for a missing column, which leaves the row's style unchanged.
            if(DELETED_COLUMN >= 0 && !(row[DELETED_COLUMN] is System.DBNull))
                    rowStyle.ForeColor = Color.Red;
        }
    }
}
