/*
 * Client-side controller for the purchase-contract rebind document, used by its grid and edit
 * form; every data operation goes to one PURCHASE_CONTRACT_REBIND_BL instance. Load and Save serve
 * the edit form. ValidateItem checks a grid row as it is edited, and ValidateObject checks the
 * whole document with its contract. Del, Restore, Proc and UnProc differ only in the BL method
 * they pass to the base class's LockableObjectOperation, under the lock code
 * PURCHASE_CONTRACT_REBIND.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.PurchaseContractRebind.Validation;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.PurchaseContractRebind
{
    /// <summary>
    /// Документ "Распределение остатков по договорам покупки": загрузка, сохранение, проверки
    /// строк и документа по договору, удаление, восстановление, проведение и отмена проведения.
    /// </summary>
    public class PurchaseContractRebindController : BaseObjectController
    {
        /// <summary>
        /// One business-logic instance serves every call made through this controller.
        /// </summary>
        private readonly PURCHASE_CONTRACT_REBIND_BL _bl = new PURCHASE_CONTRACT_REBIND_BL();

        public PurchaseContractRebindController(IGridController gridController)
            : base(gridController)
        {
        }

        public override BaseForm EditForm
        {
            // Returns a new form instance on every read.
            get { return new PurchaseContractRebindForm(); }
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
            get { return "PURCHASE_CONTRACT_REBIND"; }
        }

        /// <summary>
        /// Only a saved (not posted, not deleted) document is edited.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // A null or empty state, or exactly the string SAVE, allows editing. Any other string,
            // including SAVE in a different case, blocks it.
            string state = ((PURCHASE_CONTRACT_REBIND)editObject).DOC_STATE;
            return string.IsNullOrEmpty(state) || state == "SAVE";
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Add mode, or a missing row, loads with Guid.Empty. Copy mode loads the source row's
            // Guid with the copy flag set. Any other mode loads the row's Guid without the flag.
            return _bl.Load(editMode == EEditMode.Add || dataRowItem == null ? Guid.Empty : dataRowItem.Guid, editMode == EEditMode.Copy);
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((PURCHASE_CONTRACT_REBIND)item);
        }

        /// <summary>
        /// The lines for the picked lots or goods, with their lot data.
        /// </summary>
        public List<PURCHASE_CONTRACT_REBIND_ITEM> LoadItems(List<PURCHASE_CONTRACT_REBIND_ITEM> templates)
        {
            return _bl.LoadItems(templates);
        }

        public void ValidateItem(object sender, PURCHASE_CONTRACT_REBIND doc, CONTRACTS_WITH_GOODS contract, ValidationArgs e)
        {
            PURCHASE_CONTRACT_REBIND_ITEM item = (PURCHASE_CONTRACT_REBIND_ITEM)e.Item;
            // The per-row quantity error is added only when the QTY cell itself is checked at
            // grid-cell level. The contract check below runs on every validation call.
            if (e.Level == ValidationLevel.GridCell && e.FieldName == "QTY")
                e.AddError(new InvalidRebindQuantityValidationError(item));
            ContractsController.IsValidDocItem(doc, contract, e);
        }

        /// <summary>
        /// Errors stop the save, warnings ask the user.
        /// </summary>
        public bool ValidateObject(PURCHASE_CONTRACT_REBIND doc, CONTRACTS_WITH_GOODS contract)
        {
            ValidationArgs args = new ValidationArgs(doc);
            // Errors are gathered in this order: the document-level item check, one quantity check
            // per line, then the contract checks. Warnings come only from the line summary and are
            // kept in a separate args object.
            args.AddError(new InvalidRebindItemsValidationError(doc));
            foreach (PURCHASE_CONTRACT_REBIND_ITEM item in doc.Items)
                args.AddError(new InvalidRebindQuantityValidationError(item));
            ContractsController.CheckDocContracts(doc, contract, args);

            ValidationArgs warnings = new ValidationArgs(doc);
            ValidationUtils.GetValidationItemSummaryWarnings(warnings, doc.Items);
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args, warnings);
        }

        public void Del(DataRowItem item)
        {
            // The same lockable path as Restore, Proc and UnProc; only the BL method passed in
            // differs.
            LockableObjectOperation(_bl.Del, item);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(_bl.Restore, item);
        }

        public void Proc(DataRowItem item)
        {
            LockableObjectOperation(_bl.Proc, item);
        }

        public void UnProc(DataRowItem item)
        {
            LockableObjectOperation(_bl.UnProc, item);
        }
    }
}
