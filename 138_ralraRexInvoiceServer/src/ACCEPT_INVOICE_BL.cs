/*
 * Sends an invoice-acceptance object to a stored procedure, and loads acceptance items for a box
 * from another, both through CustomDataService.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Server
{
    public class ACCEPT_INVOICE_BL
    {
        public void Process(ACCEPT_INVOICE obj)
        {
            // The whole object is serialized to XML, and its inner XML goes into one NText
            // parameter, so the procedure gets every field at once.
            var param = CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(obj).InnerXml);
            CustomDataService.ExecStoredProc("USP_ACCEPT_INVOICE_PROC", param).AsNonQuery();
        }

        public List<ACCEPT_INVOICE_ITEM> LoadItems(string box)
        {
            var param = CustomDataService.CreateSqlParameter("@BOX", SqlDbType.VarChar, 25, box);
            return CustomDataService.ExecStoredProc("USP_ACCEPT_INVOICE_ITEMS_LOAD", param)
                .AsCustomDataServiceReader<GenericCollectionDataLoader<ACCEPT_INVOICE_ITEM>>().Collection;
        }
    }
}
