/*
 * Loads and saves price correction items through a DataService_BL that the constructor also hands
 * to a SqlLoader. Load runs USP_PRICE_CORRECTION_ITEM_LOAD and maps the rows to items. Save wraps
 * the item as XML and passes it, with its invoice item id, to USP_INVOICE_ITEM_CHANGE on its own
 * connection.
 */
using System.Xml;
using System.Data;
using System.Data.SqlClient;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Server
{
    public class PriceCorrectionItemBl : ServerComponent
    {
        private DataService_BL dataService;
        private SqlLoader<PriceCorrectionItem> loader;

        public PriceCorrectionItemBl()
        {
            this.dataService = new DataService_BL();

            this.loader = new SqlLoader<PriceCorrectionItem>(this.dataService);
        }

        public PriceCorrectionItem Load(long itemId)
        {
            using (DataSet ds = this.dataService.Execute(string.Format("exec USP_PRICE_CORRECTION_ITEM_LOAD {0}", itemId)))
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                // Only the first mapped row is returned, even if the procedure gives several.
                var item = this.loader.GetList(ds.Tables[0])[0];

                return item;
            }
        }


        public long Save(PriceCorrectionItem item)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The document takes the shape <XML><ROW>…</ROW></XML>, and the item's ToXml is handed
            // the ROW node to write into.
            XmlNode node = Utils.AddNode(xmlDoc, "XML", null);
            XmlNode nodeRow = Utils.AddNode(node, "ROW", null);
            item.ToXml(xmlDoc, nodeRow);


            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_INVOICE_ITEM_CHANGE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@ID_INVOICE_ITEM", SqlDbType.BigInt, item.ID_INVOICE_ITEM);
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDoc.InnerXml);

                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        using (DataSet ds = new DataSet())
                        {
                            // Fill opens and closes the connection itself; the filled rows are
                            // dropped, and the method returns 0 whatever the procedure did.
                            da.Fill(ds);

                            return 0;
                        }

                    }
                }
            }


        }
    }
}
