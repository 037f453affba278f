using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.InvoiceOut.Validation;
using ralraRex.MetaData.Core;
using ralraRex.Request.BusinessObjects;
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

        /// <summary>
        /// The text export (Export2TxtAction through INVOICE_OUT_BL.Export2Txt): a file named after
        /// the invoice number, its header line and a line per position, fields parted by ";".
        /// </summary>
        [Fact]
        public void TextExportWritesTheHeaderAndALinePerPosition()
        {
            var item = new INVOICE_OUT_ITEM { GOODS_CODE = "77", GOODS_NAME = "Бинт; стерильный", SERIES_NUMBER = "S1",
                BEST_BEFORE = new DateTime(2026, 1, 31), QUANTITY = 2m, PRICE_SAL = 11m, VAT_SAL = 10m, PVAT_SAL = 1m, SUM_SAL = 22m };
            var invoiceOut = new INVOICE_OUT(new[] { item }) { MNEMOCODE = "РН/15", DATE = new DateTime(2024, 3, 5), DOC_NUM = "15",
                DOC_DATE = new DateTime(2024, 3, 4), SUM_SAL = 22m, SVAT_SAL = 2m };
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);

            string file = INVOICE_OUT_BL.Export2Txt(invoiceOut, dir);

            Assert.Equal("РН_15.txt", file);
            Assert.Equal(new[] { "РН/15;05.03.2024;15;04.03.2024;22;2;1", "77;Бинт  стерильный;S1;31.01.2026;2;11;10;1;22" },
                File.ReadAllLines(Path.Combine(dir, file), Encoding.GetEncoding(1251)));
        }

        /// <summary>
        /// Sending an exported file to the contractor's access point when the contractor has none
        /// sends nothing and keeps the file, in each export.
        /// </summary>
        [Fact]
        public void ExportToAContractorWithoutAccessPointKeepsTheFile()
        {
            string dir = Path.GetTempPath(), name = Guid.NewGuid() + ".txt";
            foreach (var action in new object[] { new Export2TxtAction(), new Export2XmlAction(), new Export2XmlLgotaAction() })
            {
                File.WriteAllText(Path.Combine(dir, name), "1");
                action.GetType().GetMethod("Export", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(action, new object[] { AccessPointResult.Contractor, name, null, null, dir, new StringBuilder() });
                Assert.True(File.Exists(Path.Combine(dir, name)), action.GetType().Name);
            }
            File.Delete(Path.Combine(dir, name));
        }

        /// <summary>
        /// A line linked to a request that is not loaded (other checks skip such links) is left out
        /// of the request contractor and contract checks instead of stopping them.
        /// </summary>
        [Fact]
        public void RequestChecksSkipALinkWhoseRequestIsNotLoaded()
        {
            var item = new INVOICE_OUT_ITEM();
            item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Add(Guid.NewGuid(), new REQUEST_OPERATIONAL_2_DOCUMENT_ITEM());
            var invoiceOut = new INVOICE_OUT(new[] { item });

            Assert.Null(new InvalidReqOperNoEqualsContractsValidationError(new REQUEST_OPERATIONAL[0], invoiceOut).Message);
            Assert.Null(new InvalidReqOperNoEqualsContractorsValidationError(new REQUEST_OPERATIONAL[0], invoiceOut).Message);
        }
    }
}
