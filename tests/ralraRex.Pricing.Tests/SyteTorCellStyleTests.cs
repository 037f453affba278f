/*
 * Checks that the cell styler paints a row red when its DATE_DELETED holds a value. A row where
 * DATE_DELETED is DBNull keeps unset colors.
 */
using System;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;
using ralraRex.SyteTor.Client;
using Xunit;

namespace ralraRex.Pricing.Tests
{
    public class SyteTorCellStyleTests
    {
        [Fact]
        public void OnlyDeletedPriceListRowsArePaintedRed()
        {
            var table = new DataTable();
            table.Columns.Add("DATE_DELETED", typeof(DateTime));
            DataRow deleted = table.Rows.Add(new DateTime(2020, 1, 1));
            DataRow active = table.Rows.Add(DBNull.Value);
            var style = new SyteTorCellStyle();

            var deletedArgs = new CellStyleEventArgs();
            style.SetCellStyle(deleted, "NAME", deletedArgs);
            var activeArgs = new CellStyleEventArgs();
            style.SetCellStyle(active, "NAME", activeArgs);

            // A deleted row gets red text and a red focused-row background. The active row's color
            // stays Color.Empty, which means nothing was set.
            Assert.Equal(Color.Red, deletedArgs.ForeColor);
            Assert.Equal(Color.Red, deletedArgs.FocusedRowBackColor);
            Assert.Equal(Color.Empty, activeArgs.ForeColor);
        }
    }
}
