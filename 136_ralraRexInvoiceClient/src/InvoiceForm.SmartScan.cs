/*
 * Attaches newly scanned marking codes to invoice lines and handles the form's date, pricing,
 * barcode-control, row-colouring and reconciliation events. SmartScan starts from the codes
 * already on the lines and passes them to GTINUtilsEx.LoadKiz. KizItemValidationFailed turns each
 * validation message into an error or warning for that dialog. Once scanning succeeds, codes no
 * longer in the scanned list are stripped from the lines. New codes are then spread over the lines
 * of the same GTIN that still have room, and the grid rows are repainted. The other handlers
 * mostly work on EditObject and on cached fields such as _daysOfDeferredPayment and
 * canChangeMarkingInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Interfaces;
using ralraRex.MetaData.Enums;
using ralraRex.MetaData.MetaGe;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Extensions;

using ralraRex.Controls.NewControls;
using KellermanSoftware.CompareNetObjects;
using ralraRex.SupplierDataCheck;
using ralraRex.Invoice.Client.Validation;
using ralraRex.Invoice.Client.Views;

using ralraRex.Dictionary.Server;

using System.Runtime.CompilerServices;

using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Invoice.Client
{
    public partial class InvoiceForm : Form, IObject
    {
        private void SmartScan()
        {
            // Codes already on the lines before scanning; they are later compared with what the
            // dialog leaves in the list.
            var allKiz = EditObject.Items.SelectMany(s => s.Kiz).OrderBy(o => o.GTIN).ToList();

            EditObject.RefreshGtins();

            // Deep copies of the lines taken before any change; they are matched back to the
            // edited lines only to count the rows to repaint.
            List<ralraRex.Invoice.BusinessObjects.INVOICE_ITEM> original = EditObject.Items.Select(item =>
            {
                return item.DeepBinaryClone();
            }).ToList();

            // Expected number of codes: the summed QUANTITY of lines with a GTIN, passed to
            // LoadKiz as the target count.
            int requiredQuantity = Convert.ToInt32(EditObject.Items.Where(w => w.GTIN != null && w.GTIN != "").Select(s => s.QUANTITY).Sum());
            var scannedWithExist = new List<KizItem>();
            // The dialog edits this list in place, so it is seeded with the existing codes to let
            // the user see and drop them.
            scannedWithExist.AddRange(allKiz);

                var validations = new List<IKizItemValidation> { EditObject };
                var items = EditObject.Items.Where(w => !string.IsNullOrWhiteSpace(w.GTIN)).ToList();
                var kizes = new List<KizItem>();

                if (GTINUtilsEx.LoadKiz(Kz.UI, scannedWithExist, kizes, true, true, requiredQuantity, null, null, new KizItemValidationOrder(validations.ToArray()), validation => KizItemValidationFailed(validation)))
                {
                    // Codes that were present before scanning but were removed in the dialog.
                    var toRemove = allKiz.Where(s => scannedWithExist == null || !scannedWithExist.Contains(s)).ToList();
                    // If nothing was removed, this predicate is true for every code, so allKiz is
                    // emptied and the lines below lose all their codes. Every scanned code, old or
                    // new, is then handed out again. Otherwise only the removed codes are dropped.
                    allKiz.RemoveAll(r => !toRemove.Any() || toRemove.Contains(r));
                    items.ForEach(tr =>
                    {
                        tr.Kiz.RemoveAll(r => !toRemove.Any() || toRemove.Contains(r));
                    });
                    // Codes not still held in allKiz, grouped by GTIN; these are the ones still to
                    // be placed on lines.
                    var scannedSorted = scannedWithExist.Where(w => allKiz == null || !allKiz.Contains(w)).OrderBy(o => o.GTIN).GroupBy(o => o.GTIN);
                    Dictionary<string, List<KizItem>> kizesGroupedByGtin = scannedSorted.ToDictionary(g => g.Key, g => g.ToList());
                    // Only lines whose GTIN has codes to place are kept, except when there are no
                    // codes at all. Codes for a GTIN with no matching line are never attached.
                    var itemsGroupedByGtin = items.Where(w => kizesGroupedByGtin == null || kizesGroupedByGtin.Keys.Count() == 0 || kizesGroupedByGtin.Keys.Contains(w.GTIN)).GroupBy(g => g.GTIN).ToDictionary(g => g.Key, g => g.ToList());

                    foreach (var key in kizesGroupedByGtin.Keys)
                    {
                        List<KizItem> kizzesToInsert = kizesGroupedByGtin[key];

                        List<INVOICE_ITEM> itemsWithSameGtin;
                        if (itemsGroupedByGtin.TryGetValue(key, out itemsWithSameGtin))
                        {

                            // Lines with room for more codes; lines with zero or negative QUANTITY
                            // are skipped.
                            var emptyItems = itemsWithSameGtin.Where(w => w.Kiz.Count < w.QUANTITY && w.QUANTITY > 0).ToList();

                            foreach (var emptyItem in emptyItems)
                            {
                                // Fills each line up to its QUANTITY from the shared pool.
                                // Example: line A with QUANTITY 3 holding 1 code, line B with
                                // QUANTITY 2 holding none, and 5 new codes. A takes 2, B takes 2,
                                // and 1 code stays unassigned.
                                var n = Math.Min(Convert.ToInt32(emptyItem.QUANTITY) - emptyItem.Kiz.Count, kizzesToInsert.Count);

                                var kizzesToAdd = kizzesToInsert.Take(n).ToList();
                                foreach (var kizToInsert in kizzesToAdd)
                                {
                                    // Each placed code is linked to the invoice and to the line
                                    // that now owns it.
                                    kizToInsert.ID_DOCUMENT = EditObject.ID_INVOICE_GLOBAL;
                                    kizToInsert.ID_DOCUMENT_ITEM = emptyItem.ID_INVOICE_ITEM_GLOBAL;
                                }
                                emptyItem.Kiz.AddRange(kizzesToAdd);
                                // Taken codes leave the pool so the next line with room cannot get
                                // them again.
                                kizzesToInsert.RemoveAll(r => !kizzesToAdd.Any() || kizzesToAdd.Contains(r));
                            }
                        }
                    }
                    var joined = EditObject.Items.Join(original, itemEdited => itemEdited.ID_INVOICE_ITEM_GLOBAL, itemOriginal => itemOriginal.ID_INVOICE_ITEM_GLOBAL, (itemEdited, itemOriginal) => new Tuple<INVOICE_ITEM, INVOICE_ITEM>(itemEdited, itemOriginal)).ToList();
                    for (int row = 0; row < joined.Count; row++)
                    {
                        // Repainting makes dataGridView_RowPrePaint run again for these rows.
                        tecItems.DataGridView.InvalidateRow(row);
                    }
                }

        }
        private bool KizItemValidationFailed(KizItemValidation validation)
        {

            // With an empty message there is nothing to report, and the load goes on.
            if (string.IsNullOrWhiteSpace(validation.Message))
            {
                return true;
            }

            var validationArg = new ValidationArgs(EditObject);

            // Any type other than Warning is recorded as an error.
            validationArg.AddError(validation.ValidationType != ralraRex.Kiz.Extensions.Markings.EKizItemValidationType.Warning
                ? (IValidationError)new InvalidKizGTINImportValidationError(validation.Message)
                : new InvalidKizGTINImportValidationWarning(validation.Message));

            // The result from ValidationUtils is what LoadKiz gets back from the validation
            // callback.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArg);
        }
        #region Обработчики событий

        private void dtpIncomingDocDate_ValueChanged(object sender, EventArgs e)
        {
            // With a supplier deferral of 30 days and an incoming date on day 10, the payment date
            // becomes day 40 and is switched on.
            if (dtpIncomingDocDate.Checked && _daysOfDeferredPayment > 0)
            {
                // ставлю галочку автоматически, если у поставщика задана отсрочка платения
                if (!dtpDatePayment.Checked)
                {
                    dtpDatePayment.Checked = true;
                }
                dtpDatePayment.Value = Convert.ToDateTime(dtpIncomingDocDate.Value).AddDays(_daysOfDeferredPayment);
            }
            else if (!dtpIncomingDocDate.Checked && _daysOfDeferredPayment > 0 && dtpDatePayment.Checked)
            {
                // When the incoming date is cleared, the deferral is taken off the current payment
                // date, which stays enabled.
                dtpDatePayment.Value = Convert.ToDateTime(dtpDatePayment.Value).AddDays(-_daysOfDeferredPayment);
            }

            // The latest delivery date is the incoming date plus _daysOfDelivery, or today when
            // there is no incoming date.
            dtpDeliveryMax.Value = dtpIncomingDocDate.Checked ? Convert.ToDateTime(dtpIncomingDocDate.Value).AddDays(_daysOfDelivery) : DateTime.Today;
        }

        private void dtpDatePayment_CheckedChanged(object sender, EventArgs e)
        {
            // When the payment date is switched on, it is recomputed from the incoming date, as in
            // the incoming-date handler.
            if (dtpIncomingDocDate.Checked && _daysOfDeferredPayment > 0 && dtpDatePayment.Checked)
            {
                dtpDatePayment.Value = Convert.ToDateTime(dtpIncomingDocDate.Value).AddDays(_daysOfDeferredPayment);
            }
        }

        private void pricingModelSelect_ValueChanged(object sender, EventArgs e)
        {
            EditObject.PricingModel = pricingModelSelect.Model;
        }

        #endregion

        public object GetObject()
        {
            return EditObject;
        }

        private void bStartControl_Click(object sender, EventArgs e)
        {
            // ValidateItem is detached while the barcode dialog edits the lines and attached again
            // afterwards.
            EditObject.ValidateItem -= ValidateItem;

            InvoiceControlByBarcodeForm invoiceControlByBarcodeForm = new InvoiceControlByBarcodeForm(EditObject);

            invoiceControlByBarcodeForm.ShowDialog();

            EditObject.ValidateItem += ValidateItem;

            tecItems.RefreshData();

            // The invoice is marked as controlled whenever the dialog closes, whatever was done in
            // it.
            EditObject.IS_CONTROLLED = true;
        }

        /// <summary>
        /// Раскраска строк.
        /// </summary>
        private void dataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Здесь мы запрашиваем инициатор события sender и преобразовываем его в объект DataGrid
            if (e.RowIndex >= 0 && e.RowIndex < EditObject.Items.Count)
            {
                // The bounds check above skips the header row (-1) and any grid rows beyond the
                // item list.
                DataGridView dgv = sender as DataGridView;

                // Затем мы вытаскиваем указанную строку dgv.Rows[e.RowIndex] и запрашиваем значение ячейки с именем IS_CONTROLLED
                DataGridViewRow dgvRow = dgv.Rows[e.RowIndex];

                // A row counts as uncontrolled when its IS_CONTROLLED cell is null or false.
                IEnumerable<DataGridViewCell> cells = dgvRow.Cells.OfType<DataGridViewCell>().Where(w => string.Compare(w.OwningColumn.Name, "IS_CONTROLLED") == 0 && (w.Value == null || ((w.Value != null) && !(bool)w.Value)));

                if (cells.Any())
                {
                    dgvRow.DefaultCellStyle.BackColor = _invoiceRowStyle.UncontrolledRowsByBarcodeColor;
                }
                else
                {
                    // The colour is reset each time because styles stay on reused rows.
                    dgvRow.DefaultCellStyle.BackColor = dgv.DefaultCellStyle.BackColor;
                }
            }
        }

        private bool IsReconciliationTotalsOk(CheckAmountActionType actionType)
        {
            ProcInvoiceAction procInvoiceAction = new ProcInvoiceAction();

            // A new ProcInvoiceAction is created for each check; the totals are compared through
            // _invoiceBl for the given action type.
            return procInvoiceAction.IsReconciliationTotalsOk(_invoiceBl, this.EditObject, actionType);
        }

        private void chkOnTheWay_Click(object sender, EventArgs e)
        {
            CheckBox chkOnTheWay = (CheckBox)sender;

            if (chkOnTheWay.Checked)
            {
                // Если выставляем флаг, то проверяем сравнение сумм в семействах со шторой
                if (!this.IsReconciliationTotalsOk(CheckAmountActionType.OnTheWay))
                {
                    // A failed totals check turns the flag back off, so the invoice cannot be
                    // marked as on the way.
                    chkOnTheWay.Checked = false;
                }
            }
        }
        private ComparisonResult HasModifications()
        {
            // Compares the stored snapshot originalEditObject with the current EditObject using
            // comparer.
            return comparer.Compare(originalEditObject, EditObject);
        }

        /// <summary>
        /// Разрешено ли вносить изменения в маркеровку.
        /// </summary>
        protected bool CanChangeMarkingInfo
        {
            get
            {
                // The security check runs on the first read only; its result is kept in the
                // nullable field.
                if (!canChangeMarkingInfo.HasValue)
                    canChangeMarkingInfo = InvoiceSecurity.CanChangeMarkingInfo(_gridController);
                return canChangeMarkingInfo.Value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
