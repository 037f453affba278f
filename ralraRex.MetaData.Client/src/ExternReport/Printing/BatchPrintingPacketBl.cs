/*
 * Reads print-packet forms from BATCH_PRINTING_PACKET_ITEM, either for one packet or for all
 * packets of a plugin, through the given data service. Both queries go through ReadItems, which
 * turns each row into a BatchPrintingPacketItem and copes with missing QTY and DEFAULT_PARAMS
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.ExternReport.Printing
{
    /// <summary>
    /// Пакеты печати: наборы печатных форм документа (BATCH_PRINTING_PACKET и её формы).
    /// </summary>
    public class BatchPrintingPacketBl
    {
        private readonly IDataService dataService;

        /// <summary>
        /// Uses a DataService_BL with its default connection.
        /// </summary>
        public BatchPrintingPacketBl()
            : this(new DataService_BL())
        {
        }

        public BatchPrintingPacketBl(IDataService dataService)
        {
            this.dataService = dataService;
        }

        /// <summary>Формы пакета idPacket.</summary>
        public List<BatchPrintingPacketItem> LoadItems(Guid idPacket)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@ID", Type = EDbType.Guid, Value2 = idPacket });
            return ReadItems(dataService.Execute("SELECT * FROM BATCH_PRINTING_PACKET_ITEM WHERE ID_BATCH_PRINTING_PACKET = @ID", parameters));
        }

        /// <summary>
        /// Only the first table of the result is read.
        /// </summary>
        private static List<BatchPrintingPacketItem> ReadItems(DataSet ds)
        {
            List<BatchPrintingPacketItem> items = new List<BatchPrintingPacketItem>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                BatchPrintingPacketItem item = new BatchPrintingPacketItem();
                item.TypeName = row.GetString("META_REPORT_TYPE_NAME");
                // A missing QTY column gives 1, and values below 1 are raised to 1: QTY 0 becomes
                // 1, QTY 4 stays 4.
                item.Qty = row.HasField("QTY") ? Math.Max(1, row.GetInt("QTY")) : 1;
                // A missing DEFAULT_PARAMS column gives null, which ReportDefaultParams.FromXml
                // turns into default parameters.
                item.DefaultParams = row.HasField("DEFAULT_PARAMS") ? row.GetString("DEFAULT_PARAMS") : null;
                items.Add(item);
            }
            return items;
        }

        /// <summary>Формы всех пакетов формы плагина pluginCode (с их параметрами).</summary>
        public List<BatchPrintingPacketItem> LoadPluginItems(string pluginCode)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@CODE", Type = EDbType.String, Value2 = pluginCode });
            // Returns the forms of every packet with this PLUGIN_CODE, so one form can appear
            // several times; LoadReports removes the duplicates.
            return ReadItems(dataService.Execute(@"SELECT BPPI.*
FROM BATCH_PRINTING_PACKET BPP
JOIN BATCH_PRINTING_PACKET_ITEM BPPI ON BPPI.ID_BATCH_PRINTING_PACKET = BPP.ID_BATCH_PRINTING_PACKET
WHERE BPP.PLUGIN_CODE = @CODE", parameters));
        }
    }
}
