/*
 * Grid action that takes the selected internet order, loads its saved invoice and recalculates it
 * against that invoice's pricing model. Only if the recalculation reports success does it run the
 * server-side invoice processing for the order. The row is refreshed afterwards whether or not
 * processing ran. The action is offered only for a non-null row that the order validation accepts.
 */
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.InternetOrder.Extensions.BusinessLogic;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using System;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.InternetOrder.Extensions.Client
{
    public class InternetOrderProcInvoiceFromHub : IPluginGridAction
    {
        #region Члены IPluginGridAction

        public void Execute(
            ralraRex.MetaData.Core.IGridController gridController, DataRow row)
        {
            // The row's guid serves as the order id for the invoice lookup, the procedure call and
            // the refresh.
            Guid idInternetOrder = gridController.RowGuid(row);

            INVOICE invoice = new INTERNET_ORDER_BL().LoadInvoiceByInternetOrder(idInternetOrder);

            #region Расчет счета

            // The pricing model is read from the invoice itself, so the recalculation uses the
            // model stored on that invoice.
            PRICING_PRICING_MODEL calc_model =
                    new PRICING_PRICING_MODEL_BL().Load(invoice.ID_PRICING_PRICING_MODEL);

            InvoiceRecalcManager recalcManager =
                                    new InvoiceRecalcManager(
                                                invoice
                                              , calc_model
                                                );

            #endregion

            // A false result skips the stored procedure, so the order is left unprocessed but
            // still refreshed below.
            if (recalcManager.PricingModelRecalc(true))
                new INTERNET_ORDER_BL().ProcInvoiceFromHub(idInternetOrder);

            gridController.RefreshRow(idInternetOrder);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The null check comes first, so the validation is never handed a null row.
            return (row != null)
                && InternetOrderValidation.IsCanProcInvoiceFromHub(row);
        }


        #endregion
    }
}
