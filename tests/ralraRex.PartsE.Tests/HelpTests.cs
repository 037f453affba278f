using System;
using System.Data;
using System.Drawing;
using ralraRex.Help.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.PartsE.Tests
{
    public class HelpTests
    {
        /// <summary>
        /// The HELP list paints deleted requests red and leaves live ones as they are.
        /// </summary>
        [Fact]
        public void DeletedRequestIsPaintedRed()
        {
            var table = new DataTable();
            table.Columns.Add("DATE_DELETED", typeof(DateTime));
            DataRow deleted = table.Rows.Add(new DateTime(2021, 3, 1));
            DataRow live = table.Rows.Add(DateTime.MinValue);
            var style = new HelpDeletedRowStyle();
            var deletedStyle = new RowStyleEvent();
            var liveStyle = new RowStyleEvent();

            style.SetRowStyle(deleted, deletedStyle);
            style.SetRowStyle(live, liveStyle);

            Assert.Equal(Color.Red, deletedStyle.ForeColor);
            Assert.NotEqual(Color.Red, liveStyle.ForeColor);
        }
    }
}
