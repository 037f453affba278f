using System;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Dictionary.Client.Tests
{
    public class ContractorCodeRowStyleTests
    {
        /// <summary>
        /// The contractor-code list colours deleted codes red (the row style is created by class and
        /// assembly name, as the plug-in loader does); live codes keep their colour.
        /// </summary>
        [Fact]
        public void DeletedCodeIsRedAndLiveCodeIsNot()
        {
            var type = Type.GetType("ralraRex.Dictionary.Client.ContractorCode.ContractorCodeDeletedRowStyle, ralraRex.Dictionary.Client", true);
            var style = (IRowStyle)Activator.CreateInstance(type, true);

            var table = new DataTable();
            table.Columns.Add("CODE", typeof(string));
            table.Columns.Add("DATE_DELETED", typeof(DateTime));
            DataRow deleted = table.Rows.Add("A1", new DateTime(2020, 1, 1));
            DataRow live = table.Rows.Add("A2", DBNull.Value);

            var deletedStyle = new RowStyleEvent();
            style.SetRowStyle(deleted, deletedStyle);
            var liveStyle = new RowStyleEvent();
            style.SetRowStyle(live, liveStyle);

            Assert.Equal(Color.Red, deletedStyle.ForeColor);
            Assert.NotEqual(Color.Red, liveStyle.ForeColor);
        }
    }
}
