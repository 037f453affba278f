/*
 * Server-side helpers for internet orders: one finds the saved invoice based on an order and loads
 * it, the other passes invoice processing for the order to a stored procedure. The two methods
 * share no state.
 */
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System;
using ralraRex.Invoice.Client;
using ralraRex.Pricing.Server;
using ralraRex.Pricing.BusinessObjects;
using System.Data.SqlClient;

using System.Data;

namespace ralraRex.InternetOrder.Extensions.BusinessLogic
{
    public class INTERNET_ORDER_BL
    {
        public void ProcInvoiceFromHub(Guid aIdInternetOrder)
        {

            // The current user's id is sent along with the order id; nothing is read back from the
            // procedure.
            string Script = "EXEC USP_INTERNET_ORDER_INVOICE_PROC @ID_INTERNET_ORDER, @ID_USER";
            CustomDataService.ExecText(Script,
                                    CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER", SqlDbType.UniqueIdentifier, aIdInternetOrder),
                                    CustomDataService.CreateSqlParameter("@ID_USER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)).AsNonQuery();
        }

        public INVOICE LoadInvoiceByInternetOrder(Guid idInternetOrderGlobal)
        {
            Guid idInvoice = Guid.Empty;
            // Only invoices in the SAVE state whose base document is this order qualify; if
            // several match, TOP 1 returns just one of them, with no ordering given.
            string finder = @"SELECT TOP 1 ID_INVOICE_GLOBAL FROM INVOICE WHERE ID_DOC_BASE_GLOBAL = @ID_INTERNET_ORDER_GLOBAL AND DOCUMENT_STATE IN ('SAVE')";

            object idInvoiceObj = CustomDataService.ExecText(finder,
                                    CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsScalar();

            // A null scalar means no invoice matched; idInvoice then stays Guid.Empty, and that is
            // the value handed to Load.
            if (idInvoiceObj != null)
            {
                idInvoice = (Guid)idInvoiceObj;
            }

            INVOICE invoiceBO = new INVOICE_BL().Load(idInvoice);

            return invoiceBO;
        }




    }
}
