/*
 * Data access for market acts, done through stored procedures. It loads an act with its item
 * lines, resolves item lines for a list of barcodes, saves an act as XML and ends an act by id.
 * Loading uses a nested reader that fills the act header from the first result set and then
 * appends the items from the second. Save writes the id returned by the procedure back onto the
 * object through an input/output parameter.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using System.Xml;
using System.Data;

namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    class BarcodeMarketActBl
    {
        class MarketActReader : GenericCollectionDataLoader<MarketAct>
        {
            /// <summary>
            /// A second loader is driven over the same open reader, so it consumes the current
            /// result set, with this loader passed as the sender.
            /// </summary>
            private IEnumerable<TObject> ReadCollection<TObject>(SqlDataReader reader) where TObject : new()
            {
                var detailsReader = new GenericCollectionDataLoader<TObject>();
                ((CollectionDataLoader<TObject>)detailsReader).Read(this, new SqlDataReaderEventArgs(reader));

                return detailsReader.Collection;
            }

            protected override void InternalRead(SqlDataReader reader)
            {
                base.InternalRead(reader);

                // With no second result set, the header is kept without items.
                if (!reader.NextResult())
                    return;

                // If the header set produced no single act, there is nothing to attach the items
                // to.
                if (Single == null)
                    return;

                // Load the rest of the details
                Single.Items.AddRange(ReadCollection<MarketActItem>(reader));
            }
        }

        public MarketAct Load(int id, bool isCopy)
        {
            // The controller passes id 0 when adding, and isCopy is true only in Copy mode.
            var reader = CustomDataService.ExecStoredProc("PBARCODE_MARKET_ACT_LOAD", new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.Int, id),
                    CustomDataService.CreateNullableSqlParameter("@IS_COPY", System.Data.SqlDbType.Bit, isCopy)
                }).AsCustomDataServiceReader<MarketActReader>();

            // This can be null, as the null check in InternalRead shows.
            return reader.Single;
        }

        public List<MarketActItem> LoadItems(string[] codes)
        {
            // All codes are serialized to XML under the name CODE and sent as one NText parameter,
            // so any number of barcodes goes in a single call.
            var xmlCodes = ObjectXmlSerializer.ToXml(codes, "CODE");

            var reader = CustomDataService.ExecStoredProc("PBARCODE_MARKET_ACT_ITEM_LOAD_PARAMS", new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@XMLPARAMS", SqlDbType.NText, xmlCodes.InnerXml)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<MarketActItem>>();

            return reader.Collection;
        }

        public void Save(MarketAct item)
        {
            XmlDocument doc = ObjectXmlSerializer.ToXml(item);
            var newId = new SqlParameter("@ID", SqlDbType.Int);
            // Input/output, so the procedure receives the current Id and can return a different
            // one.
            newId.Direction = ParameterDirection.InputOutput;
            newId.Value = item.Id;

            CustomDataService.ExecStoredProc("PBARCODE_MARKET_ACT_SAVE", new[]
                {
                    newId,
                    CustomDataService.CreateNullableSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, doc.InnerXml)
                }).AsNonQuery();

            // Value is read only after the call so it holds what the procedure wrote. The cast
            // assumes a non-null int.
            item.Id = (int)newId.Value;
        }

        public void End(DataRowItem item)
        {
            // Only the row id is sent.
            CustomDataService.ExecStoredProc("PBARCODE_MARKET_ACT_END", new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, item.Id)
                }).AsNonQuery();
        }
    }
}
