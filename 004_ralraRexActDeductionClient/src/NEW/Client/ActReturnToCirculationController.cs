/*
 * Drives the return-to-circulation document from the client. It creates a new document from a
 * chosen deduction act, and it loads or duplicates saved documents. Process, unprocess, delete and
 * restore each run through the base class's lockable operation and then refresh the grid row. Each
 * of these operations also keeps the document's reserve copy in step: the copy is cleared after
 * processing or deleting and fixed after unprocessing or restoring. Validation combines
 * document-level checks with per-row summaries, and the processing flag decides whether some
 * checks count as errors or warnings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Validation;
using ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation;
using System.Data;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class ActReturnToCirculationController : BaseObjectController
    {
        /// <summary>
        /// Business-logic object used for every load, save and state change.
        /// </summary>
        private readonly ACT_RETURN_TO_CIRCULATION_BL _bl;
        /// <summary>
        /// Kept in a field as well as registered as a feature, so that processing can call
        /// LoadComplete on it directly.
        /// </summary>
        private readonly DocumentReserveFeature _reserve;

        public ActReturnToCirculationController(IGridController gridController)
            : base(gridController)
        {
            _bl = new ACT_RETURN_TO_CIRCULATION_BL();

            // Features are registered in the constructor: the optimistic lock first, then the
            // reserve feature.
            AddFeature(new OptimisticLockDocumentFeature());

            _reserve = new ActReturnToCirculationDocumentReserveFeature();
            AddFeature(_reserve);
        }

        public DocumentReserveFeature Reserve
        {
            get { return _reserve; }
        }

        #region BaseObjectController Overrides

        public override BaseForm EditForm
        {
            // A new form is created on every access.
            get { return new ActReturnToCirculationForm(); }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return "ACT_RETURN_TO_CIRCULATION"; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            ACT_RETURN_TO_CIRCULATION obj = (ACT_RETURN_TO_CIRCULATION)editObject;
            // Only documents still in the "SAVE" state can be edited.
            return obj.DOCUMENT_STATE == "SAVE";
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // A new document is built from a chosen deduction act; every other mode loads the
            // stored document.
            if (editMode == EEditMode.InsertNew)
            {
                return NewEntity();
            }
            else
            {
                return GetEntity(dataRowItem, editMode);
            }
        }

        #endregion BaseObjectController Overrides

        private ACT_RETURN_TO_CIRCULATION NewEntity()
        {
            using (PluginFormView pfv = AppManager.GetPluginView("ACT_DEDUCTION"))
            {
                // The deduction-act list opens with @NO_DESTRUCTION set to true, and only one row
                // can be picked.
                pfv.Grid(0).SetParameterValue("@NO_DESTRUCTION", true);
                pfv.SelectMode = ESelectMode.SingleSelect;
                pfv.ShowDialog();

                // Closing the picker without a choice aborts the load with an exception.
                if (!pfv.SelectResult)
                {
                    throw new EditObjectLoadNullException();
                }

                DataRow selRow = pfv.Grid(0).SelectedRow();
                // The header is copied from the selected act row. The base document name joins the
                // act's code with its date in dd.MM.yyyy form.
                ACT_RETURN_TO_CIRCULATION obj = new ACT_RETURN_TO_CIRCULATION
                   {
                       ID_DOCUMENT_BASE = Utils.GetLong(selRow["ID_ACT_DEDUCTION"]),
                       ID_DOCUMENT_GLOBAL_BASE = Utils.GetGuid(selRow["ID_ACT_DEDUCTION_GLOBAL"]),
                       ID_DOCUMENT_TYPE_BASE = 20, // акт списания
                       ID_DOCUMENT_NAME_BASE = String.Format("Акт списания: {0} от {1:dd.MM.yyyy}",
                                                     Utils.GetString(selRow["MNEMOCODE"]),
                                                     Utils.GetDate(selRow["DATE"])),
                       ID_STORE = Utils.GetLong(selRow["ID_STORE"]),
                       DEDUCTION_REASON_CODE = Utils.GetInt(selRow["DEDUCTION_REASON_CODE"]),
                       DEDUCTION_REASON_NAME = Utils.GetString(selRow["DEDUCTION_REASON_NAME"])
                   };
                // Rows are loaded from the act first, because the checks below inspect them.
                LoadItemsByActDeduction(obj);
                // An act that holds split marked packs cannot be returned at all, so this throws.
                if (ExistsKizDisassembling(obj))
                {
                    throw new EditObjectdisassemblingKizException();
                }
                // With reason codes other than 6 and 13, marked rows only raise a warning, and the
                // document is still returned.
                if (obj.DEDUCTION_REASON_CODE != 6 && obj.DEDUCTION_REASON_CODE != 13)
                {
                    if ( obj.Items.Exists(x => x.IS_KIZ))
                    {
                        MessageBox.Show("С указанной причиной списания можно вернуть в оборот только немаркированный товар",
                        "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                return obj;
            }
        }

        /// <summary>
        /// Returns true when any marked row has a code node whose numerator is below its
        /// denominator, such as 1 of 10 parts. A full 10 of 10 does not count.
        /// </summary>
        private bool ExistsKizDisassembling(ACT_RETURN_TO_CIRCULATION obj)
        {
            foreach (var item in obj.Items)
            {
                if (item.IS_KIZ)
                {
                    foreach (var node in item.KizBase)
                    {
                        if (node.NUMERATOR < node.DENOMINATOR)
                        {
                            return true;
                        }
                    }                        
                }
                    
            }
            return false;
        }

        #region Load/Save

        /// <summary>
        /// In update mode, the stored document is returned as loaded.
        /// </summary>
        private ACT_RETURN_TO_CIRCULATION GetEntity(DataRowItem dataRowItem, EEditMode editMode)
        {
            ACT_RETURN_TO_CIRCULATION obj = _bl.Load(dataRowItem.Guid);
            // A duplicate gets a new identity, no code, the current time, the "SAVE" state and no
            // comment.
            if (editMode == EEditMode.Duplicate)
            {
                obj.ID_ACT_RETURN_TO_CIRCULATION_GLOBAL = Guid.NewGuid();
                obj.MNEMOCODE = null;
                obj.DOCUMENT_DATE = DateTime.Now;
                obj.DOCUMENT_STATE = "SAVE";
                obj.COMMENT = null;

                // Rows are moved to the new parent id and given new ids. Their marking codes are
                // cleared, so they are not carried into the copy.
                foreach (ACT_RETURN_TO_CIRCULATION_ITEM item in obj.Items)
                {
                    item.ID_ACT_RETURN_TO_CIRCULATION_GLOBAL = obj.ID_ACT_RETURN_TO_CIRCULATION_GLOBAL;
                    item.ID_ACT_RETURN_TO_CIRCULATION_ITEM_GLOBAL = Guid.NewGuid();
                    item.Kiz.Clear();
                }
            }
            return obj;
        }

        #endregion Load/Save

        #region Process/Unprocess

        public void Proc(DataRowItem item)
        {
            // LockableObjectOperation runs the step, and the grid row is then refreshed so the
            // list shows the new state.
            LockableObjectOperation(ValidateAndProc, item);
            RefreshGrid(item);
        }

        private void ValidateAndProc(DataRowItem item)
        {
            // The document is read through the business-logic object by its Guid, not taken from
            // an open form.
            ACT_RETURN_TO_CIRCULATION obj = _bl.Load(item.Guid);
            // Called before validation, so the reserve feature receives the loaded document.
            _reserve.LoadComplete(obj, false, EEditMode.Update);

            // The row validator is attached with processing set to true before the whole-document
            // check runs.
            obj.ValidateItem = (sender, e) => ValidateItem(sender, obj, e, true);
            // If validation fails, the method stops here and the document is not processed.
            if (!ValidateObject(obj, true))
            {
                return;
            }
            _bl.Proc(item.Guid);

            //очистка текущей резервной копии после проведения документа
            DocumentReserve reserve = new DocumentReserve();
            // Once the document is processed, its reserve copy is cleared.
            reserve.ClearCurrentReserve(obj.ID_ACT_RETURN_TO_CIRCULATION_GLOBAL);
        }

        #endregion Process/Unprocess

        #region Save/Unprocess

        public override void Save(IBusinessObject entity)
        {
            _bl.Save((ACT_RETURN_TO_CIRCULATION)entity);
        }

        public void Unproc(DataRowItem item)
        {
            LockableObjectOperation(UnProcAndActualReserve, item);
            RefreshGrid(item);
        }

        private void UnProcAndActualReserve(DataRowItem item)
        {
            // Goes through Load in update mode, so this is the stored document.
            ACT_RETURN_TO_CIRCULATION obj = (ACT_RETURN_TO_CIRCULATION)Load(item, EEditMode.Update);
            if (!ValidateUnprocObject(obj))
            {
                return;
            }
            // Unprocessing happens before the reserve copy is fixed, so the copy reflects the
            // unprocessed document.
            _bl.Unproc(item.Guid);

            //фиксация создаваемой резервной копии после снятия с проведения
            DocumentReserve reserve = new DocumentReserve();
            reserve.ActualCurrentReserve(obj);
        }

        #endregion Save/Unprocess

        #region Delete/Restore

        public void Delete(DataRowItem item)
        {
            LockableObjectOperation(DeleteAndClearReserve, item);
            RefreshGrid(item);
        }

        private void DeleteAndClearReserve(DataRowItem item)
        {
            _bl.Delete(item.Guid);

            //очистка текущей резервной копии после удаления документа
            DocumentReserve reserve = new DocumentReserve();
            // The grid row's Guid serves as the document id for the reserve.
            reserve.ClearCurrentReserve(item.Guid);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(RestoreAndActualReserve, item);
            RefreshGrid(item);
        }

        private void RestoreAndActualReserve(DataRowItem item)
        {
            // Restore runs first, so the reload below and the fixed reserve copy both see the
            // restored document.
            _bl.Restore(item.Guid);

            //фиксация создаваемой резервной копии после восстановления документа
            ACT_RETURN_TO_CIRCULATION obj = (ACT_RETURN_TO_CIRCULATION)Load(item, EEditMode.Update);
            DocumentReserve reserve = new DocumentReserve();
            reserve.ActualCurrentReserve(obj);
        }

        #endregion Delete/Restore

        #region Validate

        public List<ACT_RETURN_TO_CIRCULATION_ITEM> LoadItems(ACT_RETURN_TO_CIRCULATION entity, List<Template> templates)
        {
            return _bl.LoadItems(entity, templates);
        }

        public void LoadItemsByActDeduction(ACT_RETURN_TO_CIRCULATION entity)
        {
            _bl.LoadItemsByActDeduction(entity);
        }

        /// <summary>
        /// Returns whether to go on. Errors in either set block the operation, while warnings are
        /// passed to ValidationUtils to handle.
        /// </summary>
        public bool ValidateObject(ACT_RETURN_TO_CIRCULATION obj, bool processing)
        {
            ValidationArgs summary = new ValidationArgs(obj);

            // проверка документа
            summary.AddError(new InvalidDocDateValidationError(obj));
            summary.AddError(new InvalidItemsValidationError(obj));

            // When saving, a reason problem is only a warning. When processing, it is an error,
            // and the box check is added as well.
            if (!processing)
            {
                summary.AddError(new InvalidDeductionReasonValidationWarning(obj));
            }
            else
            {
                summary.AddError(new InvalidDeductionReasonValidationError(obj));
                summary.AddError(new KizBoxValidationError(obj));
            }

            // суммарная проверка документа
            ValidationArgs itemSummaryResult = new ValidationArgs(obj);
            // Row summaries are collected from the document's rows into a separate set, which is
            // passed alongside the document set.
            ValidationUtils.GetValidationItemSummaryWarnings(itemSummaryResult, obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(summary, itemSummaryResult);
        }

        public bool ValidateUnprocObject(ACT_RETURN_TO_CIRCULATION obj)
        {
            // Unprocessing has no document-level checks, so this set stays empty and only the row
            // summaries can affect the result.
            ValidationArgs summary = new ValidationArgs(obj);

            // суммарная проверка документа
            ValidationArgs itemSummaryResult = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(itemSummaryResult, obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(summary, itemSummaryResult);
        }

        public void ValidateItem(object sender, ACT_RETURN_TO_CIRCULATION obj, ValidationArgs e, bool processing)
        {
            ACT_RETURN_TO_CIRCULATION_ITEM item = (ACT_RETURN_TO_CIRCULATION_ITEM)e.Item;

            // Only the field and record levels are handled; other levels add nothing.
            switch (e.Level)
            {
                case ValidationLevel.Field:
                    ValidateField(sender, obj, item, e);
                    break;

                case ValidationLevel.RecordLevel:
                    e.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.ACT_RETURN_TO_CIRCULATION, obj.Items, item));
                    e.AddError(new InvalidActReturnToCirculationItemKizValidationError(obj, item));
                    e.AddError(new KizNotExistsInBaseDocumentValidationError(obj, item));
                    // The per-row box warning is added only outside processing. When processing,
                    // ValidateObject adds the document-level KizBoxValidationError instead.
                    if (!processing)
                    {
                        e.AddError(new KizBoxSummaryValidationWarning(obj, item));
                    }
                    break;
            }
        }

        private void ValidateField(object sender, ACT_RETURN_TO_CIRCULATION obj,
                                   ACT_RETURN_TO_CIRCULATION_ITEM item, ValidationArgs e)
        {
            // Quantity edits check both the lot remainder and the quantity, goods edits check for
            // duplicates, and other fields add nothing.
            switch (e.FieldName)
			{
				case "QUANTITY":
                    e.AddError(new InvalidLotRemainsValidationError(obj, item));
                    e.AddError(new InvalidQuantityValidationError(item));
					break;
				case "GOODS":
					e.AddError(new DuplicateGoodsValidationError(obj, item));
					break;
			}
        }
        #endregion Validate
    }
}
