/*
 * Grid action on a lot list that opens a new act return with one line for the selected lot. It
 * reads the lot global id, store and supplier from the row and initializes the form in Add mode.
 * It then clears the items, builds the line with FillItem and links the line to the new document
 * id before adding it. Closing the form releases the document lock.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.ActReturn.Client
{
    public class CreateActReturnToContractorFromLot : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var lotId = Utils.GetGuid(row, "ID_LOT_GLOBAL");
            var storeId = Utils.GetLong(row, "ID_STORE");
            var contractorId = Utils.GetLong(row, "ID_SUPPLIER");

            var actReturnEdit = new ActReturnEdit();
            var xmlLoggerContext = ActionLogger.GetXmlContext("ActReturnToContractor", SecurityContextEx.USER_GUID);

            try
            {
                actReturnEdit.Initialize(null, 0, EEditMode.Add, xmlLoggerContext);
                actReturnEdit.EditItem.ID_STORE = storeId;
                actReturnEdit.EditItem.ID_CONTRACTOR_TO = contractorId;
                // Clearing the items leaves the document with only the selected lot's line.
                actReturnEdit.EditItem.Items.Clear();
                var lot = actReturnEdit.FillItem(lotId);
                // The line takes the header id that Initialize assigned to the new document.
                lot.ID_ACT_RETURN_TO_CONTRACTOR = actReturnEdit.EditItem.ID_ACT_RETURN_TO_CONTRACTOR;
                actReturnEdit.EditItem.Items.Add(lot);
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
            // Any selected row enables the action; there is no state check.
            return row != null;
        }
    }
}
