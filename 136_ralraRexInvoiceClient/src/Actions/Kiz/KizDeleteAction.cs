/*
 * Deletes one marking code (KIZ) from its invoice after the user confirms. It locks the invoice id
 * through Blocker and reloads the invoice. It then removes the matching KIZ from the item that
 * holds it and saves the invoice with an action-log context. KizDocStatusChanger then gets the
 * saved invoice to reset the KIZ document, and the grid is refreshed. The action is enabled only
 * for rows whose IS_READY is false.
 */
using System;
using System.Data;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Gardelia;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client.Actions.Kiz
{
    public class KizDeleteAction : InventorySessionLock
    {
        readonly INVOICE_BL invoiceBl = new INVOICE_BL();

        readonly KizDocStatusChanger kizDocStatusChanger = new KizDocStatusChanger(new DataService_BL().ConnectionString);

        protected override void InnerExecute(IGridController gridController, System.Data.DataRow row)
        {
            // Delegates to the confirmation-and-delete path with an empty focus id.
            this.Execute(gridController, row, Guid.Empty);
        }

        protected override bool InnerIsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            var IS_READY = Utils.GetBool(row, "IS_READY");
            return !IS_READY;
        }

        Blocker blocker = new Blocker();

        internal void Execute(IGridController gridController, System.Data.DataRow row, Guid focusOnItem)
        {
            if (MessageBox.Show("Удалить КИЗ?", "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                var id = Utils.GetGuid(row, "ID_INVOICE_GLOBAL");
                // If the invoice is already locked, the action ends silently with no message and
                // no change.
                var gotLock = blocker.TryLock(id);

                if (gotLock)
                {
                    // Decides whether finally releases the lock: an OperationCanceledException
                    // clears it, leaving the lock unreleased.
                    var fullLock = true;
                    try
                    {
                        Utils.GetGuid(row, gridController.MetaGrid.RowGuid);
                        var invoice = invoiceBl.Load(id);

                        var idKiz = Utils.GetGuid(row, "ID_KIZ_GLOBAL");

                        // Scans the invoice items in parallel for one that holds the KIZ id; if
                        // none is found, nothing is saved or refreshed.
                        var item = invoice.Items.AsParallel().FirstOrDefault(f => f.Kiz.Any(a => a.ID_KIZ_GLOBAL.Equals(idKiz)));
                        if (item != null)
                        {
                            var kiz = item.Kiz.FirstOrDefault(f => f.ID_KIZ_GLOBAL.Equals(idKiz));
                            if (kiz != null)
                            {
                                item.Kiz.Remove(kiz);
                                var xmlContext = ActionLogger.GetXmlContext("INVOICE", ralraRex.MetaData.Client.SecurityContextEx.USER_GUID);
                                // The invoice returned by Save, not the loaded one, is passed on,
                                // so the status check sees the saved state.
                                var newInvoice = invoiceBl.Save(invoice, xmlContext);
                                kizDocStatusChanger.TryToChangeKizDocStateIfNeeded(newInvoice);
                                gridController.RefreshData();
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    { fullLock = false; }
                    finally
                    {
                        if (fullLock)
                        {
                            blocker.Unlock(id);
                        }
                    }
                }
            }
        }

    }
}
