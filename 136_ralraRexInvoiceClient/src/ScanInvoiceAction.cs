/*
 * Runs a marking-code check over every selected grid row whose DOCUMENT_STATE is exactly SAVE. It
 * passes their row guids to ScanInvoiceActionLogic.Do and refreshes the grid row of each invoice
 * that call returns.
 */
using System;
using System.Data;
using System.Linq;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.Actions;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Attributes;
using ralraRex.Request;
using ralraRex.Gardelia;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Акция "Проверка кодов маркировки"
    /// </summary>
    [SkipAction]
    public class ScanInvoiceAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            Execute(gridController, row, Guid.Empty);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Availability depends on the grid selection, not on the row argument: at least one
            // selected row must be in state SAVE.
            var selected = gridController.SelectedRows();
            if (!selected.Any())
                return false;

            var any = selected.Select(s => s.GetString("DOCUMENT_STATE"))
                .Where(w => string.Compare(w, "SAVE", false) == 0).Any();

            return any;
        }

        internal void Execute(IGridController gridController, DataRow row, Guid focusOnItem)
        {
            var selected = gridController.SelectedRows();
            if (!selected.Any())
                return;

            // The comparison is case-sensitive, so a lower-case save or a null state is excluded;
            // for example, selected rows in states SAVE, DRAFT and SAVE give two ids.
            var selectedIds = selected
                .Where(w => string.Compare(w.GetString("DOCUMENT_STATE"), "SAVE", false) == 0)
                .Select(s => s.Field<Guid>(gridController.MetaGrid.RowGuid))
                .ToList();

            if (!selectedIds.Any())
                return;

            var list = logic.Do(selectedIds, gridController);

            list.ForEach(fe =>
            {
                gridController.RefreshRow(fe.ID_INVOICE_GLOBAL);
            });
        }
        ScanInvoiceActionLogic logic = new ScanInvoiceActionLogic(string.Empty);
    }
}
