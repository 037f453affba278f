using System;
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.PartsA.Tests
{
    public class AccountingClientTests
    {
        private static IPluginGridAction Action(string className)
        {
            DataTable table = new DataTable("PLUGIN");
            foreach (string column in new[] { "ID_PLUGIN", "MNEMOCODE", "CLASS_NAME", "ASSEMBLY_NAME" })
                table.Columns.Add(column);
            table.Rows.Add(1, "PAYMENT_ORDER", "ralraRex.Accounting.Client." + className, "ralraRex.Accounting.Client");
            return (IPluginGridAction)PluginLoader.Create(new PLUGIN(table.Rows[0]));
        }

        private static DataRow Row(string state)
        {
            DataTable table = new DataTable();
            table.Columns.Add("DOCUMENT_STATE");
            return table.Rows.Add(state);
        }

        [Fact]
        public void PaymentOrderActionsAreOfferedByTheDocumentsState()
        {
            IPluginGridAction delete = Action("PaymentOrderDeleteAction");
            IPluginGridAction restore = Action("PaymentOrderRestoreAction");

            Assert.True(delete.IsEnabled(null, Row("SAVE")));
            Assert.False(restore.IsEnabled(null, Row("SAVE")));
            Assert.True(restore.IsEnabled(null, Row("DEL")));
            Assert.False(delete.IsEnabled(null, Row("DEL")));
            Assert.False(delete.IsEnabled(null, null));
        }

        [Fact]
        public void AddNeedsNoRowWhileEditAndCopyNeedOne()
        {
            Assert.True(Action("PaymentOrderAddAction").IsEnabled(null, null));
            Assert.False(Action("PaymentOrderEditAction").IsEnabled(null, null));
            Assert.False(Action("PaymentOrderCopyAction").IsEnabled(null, null));
            Assert.True(Action("PaymentOrderCopyAction").IsEnabled(null, Row("PROC")));
        }
    }
}
