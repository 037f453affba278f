/*
 * Grid action on an invoice list that opens a new act return prefilled from the selected invoice.
 * It reads store, supplier, invoice ids and contract from the row and initializes the form in Add
 * mode with no grid. It then copies those values and the invoice's lines loaded from the server,
 * builds a base-document caption and shows the form. Closing the form releases the document lock;
 * no grid is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.ActReturn.Client
{
    public class CreateActReturnToContractorFromInvoice : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var storeId = Utils.GetLong(row, "ID_STORE");
            var docUid = Utils.GetGuid(row, "ID_INVOICE_GLOBAL");
            var contractorId = Utils.GetLong(row, "ID_CONTRACTOR_SUPPLIER");
            var baseDocId = Utils.GetLong(row, "ID_INVOICE");
            var contractGlobal = Utils.GetGuid(row, "ID_CONTRACTS_GLOBAL");

            var actReturnEdit = new ActReturnEdit();
            var xmlLoggerContext = ActionLogger.GetXmlContext("ActReturnToContractor", SecurityContextEx.USER_GUID);

            try
            {
                // With no grid and id 0 the form starts an empty document, which the assignments
                // below fill; InitControls is called only after all fields and items are set.
                actReturnEdit.Initialize(null, 0, EEditMode.Add, xmlLoggerContext);
                actReturnEdit.EditItem.ID_STORE = storeId;
                actReturnEdit.EditItem.ID_CONTRACTOR_TO = contractorId;
                actReturnEdit.EditItem.ID_DOCUMENT_BASE = baseDocId;
                actReturnEdit.EditItem.ID_DOCUMENT_BASE_GLOBAL = docUid;
                var sb = new StringBuilder(string.Empty);
                sb.Append("Приходная накладная");
                // The caption is the fixed prefix, then ": ", the invoice mnemocode and its date
                // as day.month.year in parentheses; the cast requires DOCUMENT_DATE to hold a
                // DateTime, not DBNull.
                sb.AppendFormat(": {0} ({1})", row["MNEMOCODE"],
                    ((DateTime)row["DOCUMENT_DATE"]).ToString("dd.MM.yyyy"));
                actReturnEdit.EditItem.BASE_DOCUMENT_NAME = sb.ToString();
                // AddRange appends the invoice lines to whatever the new document already holds.
                actReturnEdit.EditItem.Items.AddRange(new ACT_RETURN_TO_CONTRACTOR_BL().LoadItemsByInvoiceDocument(baseDocId));
                actReturnEdit.EditItem.ID_CONTRACTS_GLOBAL = contractGlobal;

                actReturnEdit.InitControls();

                AppManager.RegisterForm(actReturnEdit, string.Empty);
                actReturnEdit.FormClosed += OnFormClosed;
                actReturnEdit.Show();
            }
            catch (System.OperationCanceledException)
            {

            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            var item = (ActReturnEdit)sender;
            item.Unlock(item.EditItem.ID_ACT_RETURN_TO_CONTRACTOR);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            var state = Utils.GetString(row, "DOCUMENT_STATE");
            // Only a DOCUMENT_STATE text of exactly "PROC" enables the action; any other value
            // disables it.
            if (state == "PROC")
                return true;

            return false;
        }
    }
}
