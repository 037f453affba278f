using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.InvoiceOut.Tests
{
    public class InvoiceOutTests
    {
        private static DataRow JournalRow(string state, bool isKiz, bool externalStoreLock)
        {
            var table = new DataTable();
            table.Columns.Add("STATE", typeof(string));
            table.Columns.Add("IS_KIZ", typeof(bool));
            table.Columns.Add("EXTERNAL_STORE_LOCK", typeof(bool));
            return table.Rows.Add(state, isKiz, externalStoreLock);
        }

        /// <summary>
        /// The save payload (what INVOICE_OUT_BL.Save sends as @XMLDATA): each line goes into its
        /// own ITEMS node, bound to its contract goods, followed by its request links node.
        /// </summary>
        [Fact]
        public void SavePayloadHoldsEachLineWithItsContractAndRequestLinks()
        {
            var item = new INVOICE_OUT_ITEM { ID_LOT_GLOBAL = Guid.NewGuid(), QUANTITY = 3m, PRICE_SAL = 12m };
            var invoiceOut = new INVOICE_OUT(new[] { item }) { DATE = default(DateTime) };
            var goods = new CONTRACTS_GOODS { ID_CONTRACTS_GOODS_GLOBAL = Guid.NewGuid() };
            // The contracts controller binds the lines through the document's IContractsDoc view.
            foreach (IContractsGoodsDocItem docItem in ((IContractsDoc)invoiceOut).Items)
                docItem.Bind(goods);

            var doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            invoiceOut.ToXml(doc, root, Guid.NewGuid());

            XmlNode itemNode = root.SelectSingleNode("ITEMS");
            Assert.Equal(item.ID_LOT_GLOBAL.ToString(), itemNode.SelectSingleNode("ID_LOT_GLOBAL").InnerText, true);
            Assert.Equal(goods.ID_CONTRACTS_GOODS_GLOBAL.ToString(), itemNode.SelectSingleNode("ID_CONTRACTS_GOODS_GLOBAL").InnerText, true);
            Assert.Equal("ITEMS", root.SelectSingleNode("REQUEST_OPERATIONAL_2_DOCUMENT_ITEMS").PreviousSibling.Name);
            Assert.False(root.SelectSingleNode("REQUEST_OPERATIONAL_2_DOCUMENT_ITEMS").HasChildNodes);
            // An unset date lies outside the SQL range and is not written.
            Assert.Null(root.SelectSingleNode("DATE"));
        }

        /// <summary>
        /// The reserve feature sees each line's lot, quantity, reserve document and remains.
        /// </summary>
        [Fact]
        public void ReserveViewCarriesLotQuantityAndReservingDocument()
        {
            var reserved = Guid.NewGuid();
            var item = new INVOICE_OUT_ITEM { ID_LOT = 7, QUANTITY = 2m, REMAINS = 5m, ID_DOCUMENT_RESERVED = reserved };
            IReserveDocItem reserveItem = ((IReserveDoc)new INVOICE_OUT(new[] { item })).Items[0];

            Assert.Equal(7L, reserveItem.ID_LOT);
            Assert.Equal(2m, reserveItem.QUANTITY);
            Assert.Equal(reserved, reserveItem.IdReserveDoc);
            Assert.Equal(5m, reserveItem.ACCESSIBLE);
            reserveItem.ACCESSIBLE = 1m;
            Assert.Equal(1m, item.REMAINS);
        }

        /// <summary>
        /// The journal's actions (as the client's plug-in loader creates them) follow the row state.
        /// </summary>
        [Fact]
        public void JournalActionsAreEnabledByDocumentState()
        {
            IPluginGridAction delete = new InvoiceOutDelete();
            Assert.True(delete.IsEnabled(null, JournalRow("SAVE", false, false)));
            Assert.False(delete.IsEnabled(null, JournalRow("SAVE", false, true)));
            Assert.False(delete.IsEnabled(null, JournalRow("PROC", false, false)));

            IPluginGridAction restore = new InvoiceOutRestore();
            Assert.True(restore.IsEnabled(null, JournalRow("DEL", false, false)));
            Assert.False(restore.IsEnabled(null, JournalRow("SAVE", false, false)));

            foreach (IPluginGridAction kizAction in new IPluginGridAction[] { new InvoiceOutKizCancelAction(), new InvoiceOutKizUnloadScheme415() })
            {
                Assert.True(kizAction.IsEnabled(null, JournalRow("PROC", true, false)));
                Assert.False(kizAction.IsEnabled(null, JournalRow("PROC", false, false)));
                Assert.False(kizAction.IsEnabled(null, JournalRow("SAVE", true, false)));
            }

            Assert.False(new InvoiceOutStoreMovement().IsEnabled(null, JournalRow("PROC", false, false)));
        }
    }
}
