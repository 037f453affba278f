/*
 * Drives Kiz code editing for the selected row of an interfirm-moving acceptance act grid. When
 * the acceptance-act-as-invoice system option is off, Run hands the work to the base presenter.
 * Otherwise it collects the codes of all other rows and passes them to GTINUtilsEx.LoadKiz, which
 * validates against a clone of the selected item. After a successful load, Run stamps lot and
 * document identifiers onto each code of the selected item. Validation messages become warnings or
 * errors checked through ValidationUtils, and the callbacks can unbind the item from its GTIN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Extensions;

namespace ralraRex.InterfirmMoving.Client
{
    public class AcceptanceActKizPresenter : KizPresenter
    {
        protected readonly INTERFIRM_MOVING_ACCEPTANCE_ACT EditObject;
        protected readonly bool KizEnabled;

        public AcceptanceActKizPresenter(INTERFIRM_MOVING_ACCEPTANCE_ACT editObject, TableEditorControl editor, bool kizEnabled)
            : base(editor)
        {
            EditObject = editObject;
            KizEnabled = kizEnabled;
        }

        public override void Run(bool enabled)
        {
            if(!INTERFIRM_MOVING_BL.KizInterfirmMovingAcceptanceActAsInvoiceSysOption)
            {
                base.Run(enabled);
                return;
            }

            // An empty grid has no row to edit, so nothing is loaded or redrawn.
            if(Editor.DataGridView.RowCount == 0){ return; }
            
            // A CurrentRowIndex of -1 means no row is selected. The row index is used directly as
            // an index into EditObject.Items.
            INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM acceptanceActItem = Editor.CurrentRowIndex >= 0 ? EditObject.Items[Editor.CurrentRowIndex] : null;
            if(acceptanceActItem == null || !acceptanceActItem.IS_KIZ){ return; }
            
            var kizItems = new List<KizItem>();
            // ReferenceEquals skips only the selected instance itself, so another item with equal
            // values still contributes its codes.
            foreach(INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM item in EditObject.Items)
            {
                if(!ReferenceEquals(item, acceptanceActItem))
                {
                    kizItems.AddRange(item.Kiz);
                }
            }

            EditObject.RefreshGtins();

            // The validation handler is detached while the item is cloned and then restored. The
            // clone therefore carries no handler, and validating it cannot trigger the real item's
            // handler.
            IValidatableItem validatableItem = acceptanceActItem;
            ValidationHandler handler = validatableItem.ValidationHandler;
            validatableItem.ValidationHandler = null;
            INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM itemForKizValidation = acceptanceActItem.DeepBinaryClone();
            validatableItem.ValidationHandler = handler;
            // This flag is set by the first callback when the user agrees to unbind the clone. The
            // second callback reads it to apply the same clearing to the real item after taking
            // its snapshot.
            bool cleared = false;

            INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM itemSrc = null;

            if(GTINUtilsEx.LoadKiz(Kz.UI, acceptanceActItem.Kiz, kizItems, KizEnabled, false,
                Convert.ToInt32(acceptanceActItem.QUANTITY),
                null,
                null,
                new KizItemValidationOrder(EditObject, itemForKizValidation),
                KizItemValidationFailed,
                () =>
                {
                    if(OverwhelmGtinWithDialog(itemForKizValidation))
                    {
                        cleared = true;
                    }
                },
                () =>
                {
                    validatableItem.ValidationHandler = null;
                    itemSrc = acceptanceActItem.DeepBinaryClone();
                    validatableItem.ValidationHandler = handler;
                    if(cleared)
                    {
                        OverwhelmGtin(acceptanceActItem);
                    }
                })
            )
            {
                acceptanceActItem.KizSumRenew();
                foreach(KizItem kizItem in acceptanceActItem.Kiz)
                {
                    // An existing global id is kept; only Guid.Empty is replaced with a new Guid.
                    kizItem.ID_KIZ_GLOBAL = kizItem.ID_KIZ_GLOBAL != Guid.Empty ? kizItem.ID_KIZ_GLOBAL : Guid.NewGuid();
                    kizItem.ID_LOT_GLOBAL = acceptanceActItem.ID_LOT_GLOBAL;
                    kizItem.ID_DOCUMENT = EditObject.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL;
                    kizItem.ID_DOCUMENT_ITEM = acceptanceActItem.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM_GLOBAL;
                }
            }
            // The row is redrawn whether or not the load succeeded, so any clearing done by the
            // callbacks shows up.
            Editor.DataGridView.InvalidateRow(Editor.CurrentRowIndex);
        }

        /// <summary>
        /// Returns true to let loading go on. A blank message counts as passing; otherwise the
        /// result comes from ContinueWithWarningsAndBreakOnErrors on a single warning or error.
        /// </summary>
        private bool KizItemValidationFailed(KizItemValidation validation)
        {
            if(string.IsNullOrWhiteSpace(validation.Message))
            {
                return true;
            }
            var valArgs = new ValidationArgs(EditObject);
            valArgs.AddError(validation.ValidationType == EKizItemValidationType.Warning ? new InvalidKizGTINImportValidationWarning(validation.Message) : (IValidationError) new InvalidKizGTINImportValidationError(validation.Message));
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(valArgs);
        }

        /// <summary>
        /// Returns true only when the user answers Yes, after the item has already been cleared.
        /// </summary>
        private static bool OverwhelmGtinWithDialog(INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM item)
        {
            // The last form in Application.OpenForms owns the dialog, so the question appears over
            // it.
            Form topMostForm = Application.OpenForms.OfType<Form>().Last();

            if(MessageBox.Show(topMostForm, "Отвязать товарную позицию накладной от сохраненного GTIN. Вы уверены?", "Отвязать позицию?",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                OverwhelmGtin(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drops the SGTINs, the codes and the GTIN together, so the item no longer refers to any
        /// stored GTIN.
        /// </summary>
        private static void OverwhelmGtin(INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM item)
        {
            item.SGTINs.Clear();
            item.Kiz.Clear();
            item.GTIN = null;
        }
    }

    /// <summary>
    /// Carries a warning-level LoadKiz message into ValidationArgs.
    /// </summary>
    internal class InvalidKizGTINImportValidationWarning : BaseValidationWarning
    {
        public InvalidKizGTINImportValidationWarning(string errors)
        {
            _message = errors;
        }
    }

    /// <summary>
    /// Carries an error-level LoadKiz message into ValidationArgs.
    /// </summary>
    internal class InvalidKizGTINImportValidationError : BaseValidationError
    {
        public InvalidKizGTINImportValidationError(string errors)
        {
            _message = errors;
        }
    }
}
