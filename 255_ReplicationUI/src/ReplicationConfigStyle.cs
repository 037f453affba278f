/*
 * Tints configuration-grid rows by kind: self, replication network, or any other. Selected cells
 * get the same colour as the row.
 */
using System.Drawing;

using ralraRex.MetaData.Core;
using System.Data;

namespace ReplicationUI
{
    public class ReplicationConfigStyle : IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // IS_SELF is tested first, so a row flagged both self and network is tinted pale
            // green. A DBNull in either flag makes the cast throw.
            if ((bool)row["IS_SELF"])
            {
                rowStyle.BackColor = Color.FromArgb(255, 240, 255, 240);
                rowStyle.SelectedCellBackColor = Color.FromArgb(255, 240, 255, 240);
            }
            else
            if ((bool)row["IS_REPLICATION_NETWORK"])
            {
                rowStyle.BackColor = Color.FromArgb(255, 240, 240, 255);
                rowStyle.SelectedCellBackColor = Color.FromArgb(255, 240, 240, 255);
            }
            else
            {
                rowStyle.BackColor = Color.FromArgb(255, 255, 255, 240);
                rowStyle.SelectedCellBackColor = Color.FromArgb(255, 255, 255, 240);
            }
        }
    }
}
