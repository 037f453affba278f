/*
 * Sends an invoice's marking codes as XML to the USP_KIZ_CHECK_DOUBLE_INVOICE_SAVE stored
 * procedure and returns the text the procedure writes to its @MSG output parameter. The connection
 * string comes from DataService_BL, which is either the default or built from a given SQL Server
 * connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using System.Xml;
using System.Collections.Generic;

namespace ralraRex.SupplierDataCheck.Invoice
{
    public class INVOICE_BL
    {
        private readonly DataService_BL bl;

        public INVOICE_BL()
        {
            bl = new DataService_BL();
        }

        public INVOICE_BL(string connectionString)
        {
            bl = new DataService_BL(connectionString, EDbProvider.SqlServer);
        }

        public string ValidateOnKizDoubleInvoice(Guid idInvoiceGlobal, IList<KizItem> kizes)
        {
            // One GTIN_SGTIN node is added per item under the XML node. An empty list still sends
            // the bare XML node.
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.AddNode("XML");
            foreach (KizItem kiz in kizes)
            {
                node.AddNode("GTIN_SGTIN", kiz.GTIN_SGTIN);
            }

            var result = string.Empty;

            using (var cnn = new SqlConnection(bl.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_KIZ_CHECK_DOUBLE_INVOICE_SAVE", cnn))
                {
                    cmd.AddParameterIn("@ID_INVOICE_GLOBAL", SqlDbType.UniqueIdentifier, idInvoiceGlobal);
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NVarChar, doc.InnerXml);
                    // A size of -1 declares nvarchar(max), so the message is not cut. It starts as
                    // an empty string because the parameter is input and output.
                    cmd.AddParameterIO("@MSG", SqlDbType.NVarChar, -1, string.Empty);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cnn.Open();
                    cmd.ExecuteNonQuery();
                    var obj = cmd.Parameters["@MSG"].Value;
                    // A null @MSG leaves the result empty, and a DBNull value also becomes an
                    // empty string through ToString.
                    if (obj != null) { result = obj.ToString(); }
                    return result;
                }
            }
        }
    }
}
