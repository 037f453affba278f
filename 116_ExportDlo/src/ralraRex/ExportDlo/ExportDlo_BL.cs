/*
 * Runs the database work of the DLO export through one DataService_BL per instance: loading the
 * export rows of an invoice, flagging invoices as exported and reading the funding source
 * enumeration.
 */
using System;
using System.Data;
using System.Collections.Generic;
using ralraRex.MetaData.Server;

namespace ralraRex.ExportDlo
{
    public class ExportDlo_BL
    {
        DataService_BL dataService = new DataService_BL();

        /// <summary>
        /// Returns the first result table of USP_INVOICE_OUT_EXPORT_DLO for the invoice;
        /// StartExport checks its columns.
        /// </summary>
        public DataTable ExportInvoice(Guid idInvoiceOutGlobal)
        {
            string sql = 
                string.Format("EXEC USP_INVOICE_OUT_EXPORT_DLO '{0}'", idInvoiceOutGlobal);

            return dataService.Execute(sql).Tables[0] ;
        }

        /// <summary>
        /// An empty list returns without a query. Otherwise the IDs are joined quoted and
        /// comma-separated, e.g. two IDs give 'a', 'b' inside IN (...).
        /// </summary>
        public void MarkAsExported(List<Guid> fIdsToExport)
        {
            if (fIdsToExport.Count == 0)
                return;
            
            string ids = "";
            foreach (Guid id in fIdsToExport)
                ids += (ids == "" ? "" : ", ") + "'" + id.ToString() + "'";

            string sql = "UPDATE INVOICE_OUT SET IS_EXPORTED = 1 WHERE ID_INVOICE_OUT_GLOBAL IN (" + ids + ")";
            dataService.Execute(sql);
        }

        /// <summary>
        /// Maps each FUNDING_SOURCE value's MNEMOCODE to its DESCRIPTION; a repeated MNEMOCODE
        /// makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, string> GetFundingSources()
        {
            string sql = "SELECT EV.MNEMOCODE, EV.DESCRIPTION FROM ENUMERATION_VALUE EV INNER JOIN ENUMERATION E ON (EV.ID_ENUMERATION = E.ID_ENUMERATION) WHERE E.MNEMOCODE = 'FUNDING_SOURCE'";
            DataTable dt = dataService.Execute(sql).Tables[0];
            Dictionary<string, string> list = new Dictionary<string, string>();
            if (dt != null)
                foreach (DataRow r in dt.Rows)
                    list.Add((string)r["MNEMOCODE"], (string)r["DESCRIPTION"]);
            return list;
        }
    }
}
