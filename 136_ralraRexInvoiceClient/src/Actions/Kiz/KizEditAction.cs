/*
 * Lets a user edit the marking (KIZ) codes of one invoice line from the grid, then saves the whole
 * invoice if a before/after comparison of the codes allows it. Execute locks the invoice by its
 * global id, loads it, finds the line for the grid row and hands the line's codes to Kz.UI.LoadKiz
 * together with a validation delegate and two GTIN-unbinding callbacks. The _invoice field carries
 * the loaded invoice into KizItemValidationFailed, so it is set before that call. After saving,
 * the save result goes to the KIZ document status changer and the grid row is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.Validation;
using ralraRex.Invoice.Server;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Server;
using System.Windows.Forms;
using ralraRex.Gardelia;

namespace ralraRex.Invoice.Client.Actions.Kiz
{
    /// <summary>
    /// Данные КИЗ для ОИ
    /// </summary>
    public class KizEditAction : InventorySessionLock
    {
        /// <summary>
        /// Изменение КИЗ кодов
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            Execute(gridController, row, Guid.Empty);
        }


        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only when the item guid is non-empty, the goods id is positive and IS_KIZ is
            // set; for example, ID_GOODS 0 disables the action whatever IS_KIZ holds.
            var idInvoiceItemGlobal = row.GetGuid("ID_INVOICE_ITEM_GLOBAL");
            var idGoods = row.GetLong("ID_GOODS");
            var isKiz = row.GetBool("IS_KIZ");

            if (idInvoiceItemGlobal == Guid.Empty || idGoods <= 0)
                return false;

            return isKiz;
        }

        internal void Execute(IGridController gridController, DataRow row, Guid focusOnItem)
        {
            var ownerId = row.GetGuid("ID_INVOICE_GLOBAL");

            // The lock key is the invoice id, not the line id; if TryLock returns false the method
            // returns without loading anything.
            if (blocker.TryLock(ownerId))
            {
                var lockState = true;
                try
                {
                    // The row's guid column, named by the grid metadata, picks the invoice line
                    // and is reused for RefreshRow after saving.
                    var rowGuid = row.GetGuid(gridController.MetaGrid.RowGuid);
                    var invoice = invoiceBl.Load(ownerId);
                    _invoice = invoice;
                    var invoiceItem = invoice.Items.AsParallel().FirstOrDefault(f => f.ID_INVOICE_ITEM_GLOBAL == rowGuid);

                    // If no line matches, nothing is saved and finally still releases the lock.
                    if (invoiceItem != null)
                    {
                        var kizDic = new List<ralraRex.Kiz.Extensions.Markings.KizItem>();


                        invoice.RefreshGtins(); // Обновить GTIN информацию

                        var sb = new StringBuilder();
                        if (!string.IsNullOrWhiteSpace(invoiceItem.GOODS_CODE))
                        {
                            sb.Append(invoiceItem.GOODS_CODE);
                            sb.Append(" - ");
                        }

                        sb.Append(invoiceItem.GOODS_NAME);
                        var goodsName = sb.ToString();

                        // A new list holding the same entry objects, taken before the edit call so
                        // it can be compared with the line's list afterwards.
                        var saved = new List<ralraRex.Kiz.Extensions.Markings.KizItem>(invoiceItem.Kiz);

                        var filterKiz = LicenseChecker.TryModuleLicensed(LicensedModules.IS_KIZ);

                        // The deep copy goes to the validation order and to the first callback, so
                        // confirmed unbinding clears only the copy; the real line is cleared by
                        // the second callback, and only when cleared was set.
                        var itemForKizValidation = invoiceItem.DeepBinaryClone();

                        var cleared = false;
                        // Only a true result runs the rebinding loop below; the save checks after
                        // it run either way.
                        if (Kz.UI.LoadKiz(invoiceItem.Kiz, kizDic, true, filterKiz,
                            System.Convert.ToInt32(invoiceItem.QUANTITY), invoiceItem.GTIN, goodsName,
                            new KizItemValidationOrder(invoice,
                                itemForKizValidation),
                            KizItemValidationFailed,
                            () =>
                            {
                                if (OverwhelmGtinWithDialog(itemForKizValidation))
                                    cleared = true;
                            },
                            () =>
                            {
                                if (cleared)
                                    OverwhelmGtin(invoiceItem);
                            }))
                        {
                            // Entries whose document id or line id differ from this invoice and
                            // line are bound to them and given REMAIN 1.
                            var unknownKiz = invoiceItem.Kiz
                                  .AsParallel().Where(w => w.ID_DOCUMENT !=invoice.ID_INVOICE_GLOBAL
                                                           || w.ID_DOCUMENT_ITEM != invoiceItem.ID_INVOICE_ITEM_GLOBAL)
                                  .ToList();
                            foreach (var canceled in unknownKiz)
                            {
                                canceled.ID_DOCUMENT = invoice.ID_INVOICE_GLOBAL;
                                canceled.ID_DOCUMENT_ITEM =
                                    invoiceItem.ID_INVOICE_ITEM_GLOBAL;
                                canceled.REMAIN = 1;
                            }
                        }


                        // Empty before and still empty: nothing to save.
                        if (saved.Count == invoiceItem.Kiz.Count && saved.Count == 0)
                            return;


                        // With a non-empty snapshot, the union of old and new ids is left-joined
                        // to both lists, and any id missing on either side ends the method without
                        // saving. For example, saved {A,B} and current {A,C} returns because C has
                        // no saved entry; saved {A,B} and current {A,B} goes on to save. An empty
                        // snapshot skips this check.
                        if (saved.Count != 0)
                            if (!saved.Select(s => s.ID_KIZ_ITEM_GLOBAL)
                                .Union(invoiceItem.Kiz.Select(s => s.ID_KIZ_ITEM_GLOBAL))
                                .Distinct().AsQueryable().LeftOuterJoin(
                                    saved.AsQueryable(),
                                    x => x,
                                    x => x.ID_KIZ_ITEM_GLOBAL,
                                    (x, y) => new
                                    {
                                        ID_KIZ_ITEM_GLOBAL = x,
                                        GENUINE = y
                                    }).LeftOuterJoin(
                                        invoiceItem.Kiz.AsQueryable(),
                                        x => x.ID_KIZ_ITEM_GLOBAL,
                                        x => x.ID_KIZ_ITEM_GLOBAL,
                                        (x, y) => new
                                        {
                                            GENUINE = x.GENUINE,
                                            MODIFIED = y
                                        })
                                .ToList().Any(a => a.GENUINE == null || a.MODIFIED == null))
                                return;

                        // The save is logged under the INVOICE context for the current user, and
                        // its result is passed on to the status changer.
                        var xmlContext = ActionLogger.GetXmlContext("INVOICE", SecurityContextEx.USER_GUID);
                        var saveResult = invoiceBl.Save(invoice, xmlContext);

                        kizDocStatusChanger.TryToChangeKizDocStateIfNeeded(saveResult);

                        gridController.RefreshRow(rowGuid);
                    }
                }
                catch (OperationCanceledException)
                {
                    lockState = false;
                }
                finally
                {
                    if(lockState)
                        blocker.Unlock(ownerId);
                }
            }
        }

        /// <summary>
        /// Валидация кизтов
        /// </summary>
        /// <param name="validation"></param>
        /// <returns></returns>
        private bool KizItemValidationFailed(KizItemValidation validation)
        {
            // A blank message returns true without building any validation.
            if (string.IsNullOrWhiteSpace(validation.Message))
                return true;

            var validationArgs = new ValidationArgs(_invoice);
            // Without the KIZ module licence every message becomes a warning; with it, Kiz-type
            // failures become errors and all other types become warnings.
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.IS_KIZ))
            {
                validationArgs.AddError(new InvalidKizGTINImportValidationWarning(validation.Message));
            }
            else
            {
                validationArgs.AddError(validation.ValidationType == EKizItemValidationType.Kiz
                    ? new InvalidKizGTINImportValidationError(validation.Message)
                    : new InvalidKizGTINImportValidationWarning(validation.Message));
            }

            // The result comes from the shared prompt helper, given one ValidationArgs built for
            // the invoice that Execute stored.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(
                "Сохранить и закрыть?",
                new[] {validationArgs});
        }

        /// <summary>
        /// Built once per action instance, using the connection string of a new DataService_BL.
        /// </summary>
        private readonly KizDocStatusChanger kizDocStatusChanger =
            new KizDocStatusChanger(new DataService_BL().ConnectionString);

        private readonly INVOICE_BL invoiceBl = new INVOICE_BL();

        private Blocker blocker = new Blocker();

        private INVOICE _invoice;


  
        /// <summary>
        /// Uses the last form in OpenForms as the owner of the dialog. On Yes it clears the item's
        /// GTIN data and returns true; otherwise the item is left as it is.
        /// </summary>
        public static bool OverwhelmGtinWithDialog(INVOICE_ITEM item)
        {
            var activeForm = Application.OpenForms.OfType<Form>().Last();

            var dialogResult = MessageBox.Show(activeForm,
                "Отвязать товарную позицию накладной от сохраненного GTIN. Вы уверены?", "Отвязать позицию?",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (dialogResult == DialogResult.Yes)
            {
                OverwhelmGtin(item);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unbinds the line from its GTIN by emptying its SGTIN and KIZ lists and setting GTIN to
        /// null.
        /// </summary>
        public static void OverwhelmGtin(INVOICE_ITEM item)
        {
            item.SGTINs.Clear();
            item.Kiz.Clear();
            item.GTIN = null;
        }
    }
}
