/*
 * Controls loading, saving, deleting and validating GOS_CONTRACT objects for a grid, and passes
 * data access through to a GosContractBl instance created in the constructor. The constructor
 * reads a header-edit permission and a system option once, and later calls depend on them.
 * Load(DataRowItem, EEditMode) attaches the per-item validation hook only to contracts that
 * CanModifyObject accepts. ValidateObject gathers header checks and item summary warnings into two
 * argument sets and passes both to one combined decision.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Server;
using ralraRex.Contracts.Client.GosContract.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public class GosContractController : BaseObjectController
    {
        /// <summary>
        /// Fixed per controller from GosContractSecurity for the grid controller given at
        /// construction; AllowEditGosContractHeader consults it only when ADD_SUM is nonzero.
        /// </summary>
        private readonly bool _allowEditGosContractHeader;
        private readonly GosContractBl _bl;
        /// <summary>
        /// Read once from the system option, so later option changes do not reach this instance;
        /// passed to the lot number, protocol and protocol date checks.
        /// </summary>
        private readonly bool _checkLotPortokolProtokolDate;

        /// <summary>
        /// Passes a null grid controller, so the base class and GosContractSecurity also receive
        /// null.
        /// </summary>
        public GosContractController() : this((IGridController) null)
        {
        }

        public GosContractController(IGridController gridController) : base(gridController)
        {
            _bl = new GosContractBl();
            _allowEditGosContractHeader = GosContractSecurity.AllowEditGosContractHeader(gridController);
            _checkLotPortokolProtokolDate =
                Utils.GetBool(SysOption.GetValue("GOS_CONTRACT_LOT_PROTOKOL_PROTOKOL_DATE_NOT_NULL"));
        }

        public override BaseForm EditForm
        {
            get { return new GosContractForm(); }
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
            get { return "GOS_CONTRACT"; }
        }

        /// <summary>
        /// A zero ADD_SUM always allows header edits; for example, ADD_SUM 0 gives true, while
        /// ADD_SUM 5 gives true only if the security flag was set.
        /// </summary>
        public bool AllowEditGosContractHeader(GOS_CONTRACT obj)
        {
            return obj.ADD_SUM == 0 || _allowEditGosContractHeader;
        }

        /// <summary>
        /// Guid.Empty short-circuits to null without reaching GosContractBl, and false is always
        /// passed as the second argument.
        /// </summary>
        public GOS_CONTRACT Load(Guid idGosContract)
        {
            return idGosContract == Guid.Empty ? null : _bl.Load(idGosContract, false);
        }

        public GOS_CONTRACT Load(DataRowItem dataRowItem)
        {
            // A null row becomes Guid.Empty and therefore yields null.
            Guid idGosContract = dataRowItem == null ? Guid.Empty : dataRowItem.Guid;
            return Load(idGosContract);
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // In AddNew mode, or with a null row, Guid.Empty is still passed to GosContractBl.Load
            // instead of returning null, and CanModifyObject then reads the result, so that call
            // must return an object; the second argument is true only in Edit mode.
            Guid idGosContract = dataRowItem == null || editMode == EEditMode.AddNew
                ? Guid.Empty
                : dataRowItem.Guid;
            var gosContract = _bl.Load(idGosContract, editMode == EEditMode.Edit);

            if (CanModifyObject(gosContract))
                gosContract.ValidateItem = (sender, e) => ValidateItem(gosContract, e);
            return gosContract;
        }

        public GOS_CONTRACT LoadByCode(string GKCode)
        {
            return _bl.LoadByCode(GKCode);
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((GOS_CONTRACT) item);
        }

        public List<GOS_CONTRACT_GOODS> LoadItemsFromContracts(List<Guid> contractsList)
        {
            return _bl.LoadItemsFromContracts(contractsList);
        }

        public List<GOS_CONTRACT_GOODS> LoadItems(List<long> goodsList)
        {
            return _bl.LoadItems(goodsList);
        }

        public void Delete(DataRowItem item)
        {
            // Delete and Restore both go through the base class LockableObjectOperation rather
            // than calling GosContractBl directly.
            LockableObjectOperation(_bl.Delete, item);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(_bl.Restore, item);
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var gosContract = (GOS_CONTRACT)editObject;
            // DateTime.MinValue marks a contract that is not deleted; any other DATE_DELETED value
            // makes it unmodifiable.
            return gosContract.DATE_DELETED == DateTime.MinValue;
        }

        /// <summary>
        /// Acts only at the Error level, and each of the four listed fields maps to its own checks,
        /// with QTY getting two. Any other level or field adds nothing.
        /// </summary>
        private static void ValidateItem(GOS_CONTRACT obj, ValidationArgs e)
        {
            // Assumes every validated item is a GOS_CONTRACT_GOODS; any other item type throws
            // InvalidCastException.
            var goods = (GOS_CONTRACT_GOODS)e.Item;
            switch (e.Level)
            {
                case ValidationLevel.Error:
                    if (e.FieldName == "SPEC_NAME")
                        e.AddError(new AbsentSpecNameValidationError(goods));
                    if (e.FieldName == "QTY")
                    {
                        e.AddError(new InvalidQtyValidationError(goods));
                        e.AddError(new InvalidQtyOverdueValidationError(goods));
                    }
                    if (e.FieldName == "PRICE")
                        e.AddError(new AbsentPriceValidationError(goods));
                    if (e.FieldName == "ID_GOODS")
                        e.AddError(new AbsentGoodsValidationError(goods));
                    break;
            }
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            var gosContract = (GOS_CONTRACT)editObject;

            var validateHeader = new ValidationArgs(gosContract);
            validateHeader.AddError(new AbsentDateValidationError(gosContract));
            validateHeader.AddError(new AbsentNameValidationError(gosContract));
            validateHeader.AddError(new AbsentContractorValidationError(gosContract));
            validateHeader.AddError(new InvalidPeriodValidationError(gosContract));
            validateHeader.AddError(new AbsentTaskProgramValidationError(gosContract));
            validateHeader.AddError(new AbsentFundingSourceValidationError(gosContract));
            // The three lot and protocol checks receive the option flag read in the constructor.
            validateHeader.AddError(new AbsentLotNumValidationError(gosContract, _checkLotPortokolProtokolDate));
            validateHeader.AddError(new AbsentLotWinnerValidationError(gosContract));
            validateHeader.AddError(new AbsentProtokolValidationError(gosContract, _checkLotPortokolProtokolDate));
            validateHeader.AddError(new AbsentProtokolDateValidationError(gosContract, _checkLotPortokolProtokolDate));
            validateHeader.AddError(new AbsentGoodsCountValidationError(gosContract));
            validateHeader.AddError(new AbsentSumValidationError(gosContract));
            // This code check is the only one that also receives the GosContractBl instance.
            validateHeader.AddError(new InvalidCodeValidationWarning(_bl, gosContract));

            var validateItems = new ValidationArgs(gosContract);
            // Item results are kept in a separate argument set, built from the contract's Goods.
            ValidationUtils.GetValidationItemSummaryWarnings(validateItems, gosContract.Goods);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] {validateHeader, validateItems});
        }

        public string GetContractListForGosContractGoods(GOS_CONTRACT_GOODS goods)
        {
            var contractListItems = _bl.GetContractListForGosContractGoods(goods);
            // A null list gives null, whereas an empty list gives an empty string; for example,
            // ["A","B"] becomes "A,B", with no spaces.
            if (contractListItems == null) return null;
            return string.Join(",", contractListItems);
        }
    }
}
