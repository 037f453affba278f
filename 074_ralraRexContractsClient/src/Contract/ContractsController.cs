/*
 * A template controller for contract business objects, plus static validation helpers that
 * documents tied to a contract call. A new contract gets its contractor from the grid's
 * @ID_CONTRACTOR parameter, and a contract marked deleted cannot be modified. At document level,
 * the helpers add errors and warnings for the contract, its lock date and its sum. At item level,
 * the check is chosen by the ContractsDocItemAttribute on the edited field. The IS_LGOTA helpers
 * read a flag from a contract row, falling back to the selected row of the CONTRACTS_MASTER grid.
 */
using System;
using System.Reflection;
using System.Data;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Cache;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract.Validation;

namespace ralraRex.Contracts.Client.Contract
{
    public class ContractsController : TemplateController<ralraRex.Contracts.BusinessObjects.CONTRACTS>
    {
        /// <summary>
        /// Reads the contractor id that the insert path in Load copies into new contracts.
        /// </summary>
        private long GetIdContractor(IGridController gridController) {
            return ralraRex.MetaData.Core.Utils.GetLong(gridController.GetParameterValue("@ID_CONTRACTOR"));
        }

        #region EditObject

        public override BaseForm EditForm { get { return new ContractsForm(); } }

        /// <summary>
        /// A contract stays editable only while DATE_DELETED still holds DateTime.MinValue, meaning
        /// no deletion date was set.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject) {
            var bo = (CONTRACTS)editObject;
            return bo.DATE_DELETED == DateTime.MinValue;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode) {
            var bo = base.Load(dataRowItem, editMode);

            // Only inserted records get the contractor; edited ones keep their stored value.
            if (editMode == EEditMode.Insert) {
                ((CONTRACTS)bo).ID_CONTRACTOR = GetIdContractor(_gridController);
            }

            return bo;
        }

        #endregion

        #region ValidateDoc

        /// <summary>
        /// Always adds the document contract error, with 0L as its last argument, then the
        /// lock-date check as a warning. With a null contract nothing else is added.
        /// </summary>
        public static void CheckDocContracts(IContractsDoc doc, ralraRex.Contracts.BusinessObjects.CONTRACTS_WITH_GOODS contract, ralraRex.CommonEx.Base.Validation.ValidationArgs validationArgs) {
            validationArgs.AddError(new DocContractValidationError(doc, contract, 0L));
            CheckLockDateDocContracts(doc, contract, validationArgs, ralraRex.CommonEx.Base.Validation.ValidationErrorType.Warning);

            if (contract != null) {
                // Exists is true if any item's goods are absent from the contract or wrongly
                // bound. The sum check therefore runs only when every item resolves, and an empty
                // item list also passes.
                if (!doc.Items.Exists(i => {
                    CONTRACTS_GOODS contractGoods = null;
                    var contractGoodsSearchResult = ContractsGoodsUtils.GetContractsGoods(contract, i, out contractGoods);
                    return contractGoodsSearchResult == ContractGoodsSearchResult.AbsentGoods || contractGoodsSearchResult == ContractGoodsSearchResult.InvalidBind;
                })) {
                    // The contract-control option sets the severity: when saving with a sum excess
                    // is allowed, the sum problem is only a warning.
                    var scope = SysOptionCached.GetContractControl(false);
                    if (scope.AllowSavingInvoiceWithSumExcess) {
                        validationArgs.AddError(new ContractSumValidationWarning(doc, contract));
                    } else {
                        validationArgs.AddError(new ContractSumValidationError(doc, contract));
                    }
                }
            }
        }

        public static void CheckLockDateDocContracts(IContractsDoc doc, ralraRex.Contracts.BusinessObjects.CONTRACTS_WITH_GOODS contract, ralraRex.CommonEx.Base.Validation.ValidationArgs validationArgs, ralraRex.CommonEx.Base.Validation.ValidationErrorType errorType = ralraRex.CommonEx.Base.Validation.ValidationErrorType.Error) {
            if (contract != null) {
                IValidationError newValidationError;
                // Any type other than Error gives the warning variant; CheckDocContracts passes
                // Warning, so it always gets the warning. A null contract adds nothing.
                if (errorType != ralraRex.CommonEx.Base.Validation.ValidationErrorType.Error) {
                    IValidationError warn = new ContractLockDateValidationWarning( contract);

                    newValidationError = warn;
                }
                else {
                    newValidationError = new ContractLockDateValidationError( contract);
                }
                validationArgs.AddError(newValidationError);
            }
        }

        public static void IsValidDocItem(IContractsDoc doc, ralraRex.Contracts.BusinessObjects.CONTRACTS_WITH_GOODS contract, ralraRex.CommonEx.Base.Validation.ValidationArgs validationArgs) {
            // Runs only for item-level validation, and returns without adding anything for a null
            // contract or one with no goods.
            if (validationArgs.Level == ralraRex.CommonEx.Base.Validation.ValidationLevel.Item) {
                if (contract == null) {
                    return;
                }
                if (contract.Goods == null || contract.Goods.Count == 0) {
                    return;
                }

                // The edited item must implement IContractsGoodsDocItem, or this cast throws.
                var invoiceItem = (IContractsGoodsDocItem)validationArgs.Item;

                // The field name is resolved by reflection. Only properties marked with
                // ContractsDocItemAttribute are checked; unknown or unmarked fields add nothing.
                PropertyInfo pi = validationArgs.Item.GetType().GetProperty(validationArgs.FieldName);
                if (pi == null) {
                    return;
                }
                var attr = Attribute.GetCustomAttribute(pi, typeof(ContractsDocItemAttribute));
                if (attr == null) {
                    return;
                }
                CONTRACTS_GOODS cg = null;
                var searchResult = ContractsGoodsUtils.GetContractsGoods(contract, invoiceItem, out cg);

                // The attribute's Field picks exactly one check, and a Field value outside these
                // three adds no error.
                switch (((ContractsDocItemAttribute)attr).Field) {
                    case ContractsDocItemField.Goods:
                        validationArgs.AddError(new ContractGoodsInvalidBindValidationError(searchResult));
                        break;
                    case ContractsDocItemField.Quantity:
                        validationArgs.AddError(new ContractGoodsQuantityOverdueValidationWarning(doc, invoiceItem, cg));
                        break;
                    case ContractsDocItemField.Price:
                        validationArgs.AddError(new ContractGoodsPriceOverdueValidationWarning(invoiceItem, cg));
                        break;
                }
            }
        }

        #endregion

        public bool IsContractLgota(DataRow row) {
            bool result = false;
            if (row != null) {
                var val = row["IS_LGOTA"];
                // True only when the column holds a boxed true. DBNull, other types or a null row
                // give false.
                result = val is bool && (bool)val;
            }
            return result;
        }

        public bool IsContractLgota(IGridController gridController, DataRow row) {
            DataRow contractRow = null;
            // Without a row, the selected row of the CONTRACTS_MASTER grid on the same plugin form
            // is used.
            if (row == null) {
                var pf  = gridController.PluginForm as PluginFormView;
                var contractmasterController = pf.Grid("CONTRACTS_MASTER");
                contractRow = contractmasterController.SelectedRow();
            } else {
                contractRow = row;
            }

            // A new controller instance is created only to call the single-row overload.
            return (new ContractsController()).IsContractLgota(contractRow);
        }

    }
}
