/*
 * Row style hook that sets a row's background only when its PRIORITY_MD column converts to zero.
 * Other rows, and tables without that column, keep whatever background colour they already had.
 */
namespace ralraRex.Dictionary.Client.MarketContractFD
{
    using System.Data;
    using System.Drawing;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// Стиль строки по приоритету (PRIORITY_MD)
    /// </summary> 
    internal class PriorityRowStyle : IRowStyleEx
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // Without explicit colours, zero-priority rows get a white background.
            SetRowStyle(row, rowStyle, Color.White, Color.White);
        }

        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle, Color color1, Color color2)
        {
            int columnIndex = row.Table.Columns.IndexOf("PRIORITY_MD");
            // IndexOf returns -1 when the column is missing, so rows from such tables are left
            // unstyled.
            if (columnIndex >= 0)
            {
                int priority = Utils.GetInt(row[columnIndex]);
                if (priority == 0)
                {
                    rowStyle.BackColor = color1;
                }
            }
        }
    }
}
