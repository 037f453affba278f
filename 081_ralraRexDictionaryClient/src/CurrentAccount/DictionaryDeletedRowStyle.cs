/*
 * Row style that paints a grid row red when its table has a DATE_DELETED column holding a value.
 */
using System;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CurrentAccount
{
  class DictionaryDeletedRowStyle : IRowStyle
  {
    public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
    {
      int index = row.Table.Columns.IndexOf("DATE_DELETED");
      // Tables without the column are left unstyled, and a DBNull value counts as not deleted.
      if (index >= 0)
        if (!(row[index] is DBNull))
        {
          rowStyle.ForeColor = Color.Red;
        }
    }
  }
}
