/*
 * Drives editing of drug store orders on top of the shared object-controller base. Load fetches a
 * document through _bl and attaches per-item validation only while the document is still in the
 * "SAVE" state. Save, Delete, Restore, Proc and UnProc hand the document or its id to _bl. Delete,
 * Restore and Proc run inside LockableObjectOperation, and all except Save then refresh the grid.
 * Proc first reloads the document and runs whole-document validation, so processing happens only
 * when that check passes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.DragStoreOrder.Client.Validation;
using ralraRex.DrugStoreOrder.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.DrugStoreOrder.Client
{
    public class DrugStoreOrderController : BaseObjectController
    {
        private readonly DrugStoreOrderBl _bl;

        /// <summary>
        /// With no grid controller, null is passed to the base.
        /// </summary>
        public DrugStoreOrderController()
            : this(null)
        {
        }

        public DrugStoreOrderController(IGridController gridController) : base(gridController)
        {
            _bl = new DrugStoreOrderBl();
        }

        #region BaseObjectController Members

        /// <summary>
        /// <see cref="BaseObjectController.CanNavigate"/>
        /// </summary>
        public override bool CanNavigate
        {
            get { return true; }
        }

        /// <summary>
        /// <see cref="BaseObjectController.EditForm"/>
        /// </summary>
        public override BaseForm EditForm
        {
            get { return new DrugStoreForm(); }
        }

        /// <summary>
        /// <see cref="BaseObjectController.LockResourceCode"/>
        /// </summary>
        public override string LockResourceCode
        {
            get { return "DRUG_STORE_ORDER"; }
        }

        /// <summary>
        /// <see cref="BaseObjectController.Lockable"/>
        /// </summary>
        public override bool Lockable
        {
            get { return true; }
        }

        /// <summary>
        /// <see cref="BaseObjectController.CanModifyObject"/>
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // Any object that is not a DRUG_STORE_ORDER makes this cast throw. The state check is
            // an exact, case-sensitive match on "SAVE".
            var request = (DRUG_STORE_ORDER)editObject;
            return request.DocState == "SAVE";
        }

        public List<DRUG_STORE_ORDER_ITEM> LoadItems(List<long> goods)
        {
            return _bl.LoadItems(goods);
        }

        /// <summary>
        /// <see cref="BaseObjectController.Load"/>
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Insert always uses Guid.Empty, even when a row is given. Modify and Copy take the
            // row's Guid. For example, a null row in Modify mode is sent to the early return
            // below.
            var objectGuid = dataRowItem == null || editMode == EEditMode.Insert ? Guid.Empty : dataRowItem.Guid;
            if (dataRowItem == null && editMode != EEditMode.Insert)
            {
                return null;
            }
            // The second argument is true only in Copy mode.
            var request = _bl.Load(objectGuid, editMode == EEditMode.Copy);
            if (CanModifyObject(request))
            {
                // Item validation is wired only for editable documents, so documents in other
                // states get no per-item checks.
                request.ValidateItem = ValidateItem;
            }
            return request;
        }

        /// <summary>
        /// <see cref="BaseObjectController.Save"/>
        /// </summary>
        public override void Save(IBusinessObject item)
        {
            var docInfo = (DRUG_STORE_ORDER)item;
            _bl.Save(docInfo);
        }

        /// <summary>
        /// Пометка объекта удаленным
        /// </summary>
        /// <param name="item">ID и GUID удаляемой записи</param>
        public void Delete(DataRowItem item)
        {
            LockableObjectOperation(_bl.Delete, item);
            RefreshGrid(item);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(_bl.Restore, item);
            RefreshGrid(item);
        }

        /// <summary>
        /// Проведение документа. Запись с проверкой
        /// </summary>
        public void Proc(DataRowItem item)
        {
            // Any refresh happens after the locked operation returns, even when validation stopped
            // processing.
            LockableObjectOperation(ValidateAndProc, item);
            RefreshGrid(item);
        }

        private void ValidateAndProc(DataRowItem item)
        {
            // The document is reloaded in Modify mode, so validation sees its stored state rather
            // than any copy held by the caller.
            var docInfo = (DRUG_STORE_ORDER)Load(item, EEditMode.Modify);

            if (!ValidateObject(docInfo))
            {
                return;
            }

            // Only the id is passed, and this line is reached only when ValidateObject returns
            // true.
            _bl.Proc(docInfo.IdDrugStoreOrder);
        }

        public void UnProc(DataRowItem item)
        {
            // When item is null, Load returns null and reading IdDrugStoreOrder throws before
            // _bl.UnProc is called.
            var docInfo = (DRUG_STORE_ORDER)Load(item, EEditMode.Modify);
            _bl.UnProc(docInfo.IdDrugStoreOrder);
     
            RefreshGrid(item);
        }

        #endregion

        public static bool IsDuplicateItem(DRUG_STORE_ORDER_ITEM x, DRUG_STORE_ORDER_ITEM y)
        {
            // ReferenceEquals keeps an item from matching itself, so an item already in the list
            // is not reported as its own duplicate. Any other item with the same IdGoods counts.
            return !ReferenceEquals(x, y) && x.IdGoods == y.IdGoods;
        }

        /// <summary>
        /// Scans request.Items in list order and returns the first item with the same IdGoods. When
        /// it returns false, duplicate stays null.
        /// </summary>
        public static bool IsDuplicate(DRUG_STORE_ORDER request, DRUG_STORE_ORDER_ITEM item, out DRUG_STORE_ORDER_ITEM duplicate)
        {
            duplicate = null;
            foreach (var it in request.Items)
            {
                if (IsDuplicateItem(it, item))
                {
                    duplicate = it;
                    return true;
                }
            }
            return false;
        }

        public void ValidateItem(object sender, ValidationArgs e)
        {
            var request = (DRUG_STORE_ORDER)sender;
            var item = (DRUG_STORE_ORDER_ITEM)e.Item;
            switch (e.Level)
            {
                case ValidationLevel.Error:
                    // The error object is added whenever the changed field is Price, and it is
                    // built for this item.
                    if (e.FieldName == "Price")
                    {
                        e.AddError(new InvalidPriceValidationError(item));
                    }
                    if (e.FieldName == "Quantity")
                    {
                        e.AddError(new InvalidQuantityValidationError(item));
                    }
                    break;
                // Warning-level checks add nothing here.
                case ValidationLevel.Warning:
                    break;
                default:
                    // Any level other than Error or Warning throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public bool ValidateObject(IBusinessObject item)
        {
            var request = (DRUG_STORE_ORDER)item;
            // Errors and warnings go into two separate ValidationArgs, so each set can be weighed
            // on its own.
            var validationArgsErrors = new ValidationArgs(request);
            validationArgsErrors.AddError(new InvalidGoodsCountValidationError(request));

            var validationArgsWarnings = new ValidationArgs(request);
            // The warnings come from a summary over all order items.
            ValidationUtils.GetValidationItemSummaryWarnings(validationArgsWarnings, request.Items);

            // The result depends on both sets, and a false result keeps ValidateAndProc from
            // calling _bl.Proc.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgsErrors,
                validationArgsWarnings);
        }
    }
}
