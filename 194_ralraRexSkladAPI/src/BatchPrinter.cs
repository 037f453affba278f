/*
 * Loads a batch-printing packet by id, creates a BatchPrintingController for the packet's plugin
 * code, and keeps only the controller's reports whose type name occurs among the packet's items.
 * The constructor must run these steps in this order, because the controller needs the plugin code
 * read from the packet. Print turns global document id strings into row items.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.ExternReport.Printing;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;

namespace ralraRex.SkladAPI
{
    internal class BatchPrinter
    {
        private readonly BatchPrintingController _controller;
        private readonly BatchPrintingPacket _packet;

        private readonly List<BatchPrintingItem> _reports;

        public BatchPrinter(Guid idPacket)
        {
            _packet = LoadPacket(idPacket);

            _controller = new BatchPrintingController(ConnectionStringProvider.Current.ConnectionString, _packet.PluginCode);
            var reports = _controller.LoadReports(null);
            _reports = GetReports(idPacket, reports);
        }

        public void Print(string[] documentGlobalIndicies, byte printingMode, PrinterSettings printerSettings)
        {

            List<DataRowItem> documents = GetDocuements(documentGlobalIndicies);

            int nDoc = documents.Count;
        }

        private BatchPrintingPacket LoadPacket(Guid idPacket)
        {
            // The packet id is passed as a UniqueIdentifier parameter instead of being joined into
            // the SQL text. The two selected columns match the DataProperty names on
            // BatchPrintingPacket.
            var str = @"
select 
    PLUGIN_CODE,
    SPLIT_INTO_COPIES
from batch_printing_packet
where ID_BATCH_PRINTING_PACKET = @id";

            string sql = str;
            SqlParameter[] parameters = {
                 CustomDataService.CreateSqlParameter("@id", SqlDbType.UniqueIdentifier, idPacket),
            };

            return CustomDataService.ExecText(sql, parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<BatchPrintingPacket>>().Single;
        }

        private List<DataRowItem> GetDocuements(string[] documentGlobalIndicies)
        {
            List<DataRowItem> documents = new List<DataRowItem>();
            foreach (var docSid in documentGlobalIndicies)
            {
                Guid g;

                // Strings that are not valid GUIDs are skipped without error, so the result can be
                // shorter than the input. For example, three strings with one malformed give two
                // items.
                if (Guid.TryParse(docSid, out g))
                {
                    documents.Add(new DataRowItem(0L, g, null, null));
                }
            }
            return documents;
        }

        private List<BatchPrintingItem> GetReports(Guid idPacket, List<BatchPrintingItem> reports)
        {
            List<BatchPrintingItem> result = new List<BatchPrintingItem>();
            // Returns an empty list when the controller has no reports, and also when the packet
            // has no items.
            if (reports.Count == 0)
            {
                return result;
            }

            BatchPrintingPacketBl bpp = new BatchPrintingPacketBl();

            List<BatchPrintingPacketItem> printingPacketItems = bpp.LoadItems(idPacket);
            if (printingPacketItems.Count == 0)
            {
                return result;
            }

            foreach (BatchPrintingItem bi in reports)
            {
                foreach (var item in printingPacketItems)
                {
                    // Each matching packet item adds the report again and overwrites Qty. Two
                    // packet items with the same type name therefore add the same report object
                    // twice, holding the second item's Qty.
                    if (item.TypeName == bi.TypeName)
                    {
                        // These are the objects the controller returned, so the flags are set on
                        // them directly.
                        bi.Print = true;
                        bi.Qty = item.Qty;
                        result.Add(bi);
                    }
                }
            }

            return result;
        }

        private class BatchPrintingPacket
        {
            [DataProperty("PLUGIN_CODE")]
            public string PluginCode { get; set; }
            [DataProperty("SPLIT_INTO_COPIES")]
            public bool SplitIntoCopies { get; set; }
        }
    }
}
