/*
 * Connects the order grid to the order business layer. It loads, saves, closes and deletes orders,
 * with close and delete running under the base controller's object locking and the grid refreshed
 * afterwards. Editing is allowed only for orders in state "NEW". Validation combines the contract
 * check with a summary of line warnings into a single continue-or-stop answer.
 */
namespace ralraRex.PriceList.PriceList.Client
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.Contracts.Client;
    using ralraRex.Contracts.Client.Contract;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.PriceList.PriceList.BusinessObjects;
    using ralraRex.PriceList.PriceList.Server;
    using System;
    using System.Collections.Generic;

    public class OrdersController : BaseObjectController
    {
        /// <summary>
        /// Every operation of this controller goes through this one business-layer instance.
        /// </summary>
        private ORDERS_BL bl = new ORDERS_BL();

        public OrdersController(IGridController controller) : base(controller)
        {
        }

        public void Close(DataRowItem item)
        {
            // The business-layer call runs through the base controller's locking wrapper for this
            // item; the grid is refreshed after that call returns.
            base.LockableObjectOperation(new LockableObjectOperationDelegate(this.bl.Close), item);
            this.RefreshGrid(item);
        }

        public void Del(DataRowItem item)
        {
            base.LockableObjectOperation(new LockableObjectOperationDelegate(this.bl.Del), item);
            this.RefreshGrid(item);
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            ORDERS order = (ORDERS) editObject;
            // The comparison is exact and case-sensitive, so any other state, including null,
            // makes the order read-only. The cast throws if the object is not an ORDERS.
            return (order.DOC_STATE == "NEW");
        }

        public List<ORDERS_ITEM_LOTS> OrdersItemLotsLoad(Guid id_orders_global, Guid id_orders_item_global)
        {
            return this.bl.OrdersItemLotsLoad(id_orders_global, id_orders_item_global);
        }

        public void LockItem(DataRowItem item)
        {
            base.Lock(item);
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Loads by the row's Guid alone; the edit mode is not used, and an empty string is
            // passed as the second argument.
            return this.bl.Load(dataRowItem.Guid, string.Empty);
        }

        public override void Save(IBusinessObject item)
        {
            this.bl.OrderSave((ORDERS) item);
        }

        public void UnlockItem(DataRowItem item)
        {
            base.Unlock(item);
        }

        public void ValidateItem(object sender, ORDERS obj, CONTRACTS_WITH_GOODS contract, ValidationArgs e)
        {
            ContractsController.IsValidDocItem(obj, contract, e);
        }

        /// <summary>
        /// Collects contract problems and line warnings in separate ValidationArgs.
        /// ContinueWithWarningsAndBreakOnErrors then decides from both whether saving may go on.
        /// </summary>
        public bool ValidateObject(ORDERS obj, CONTRACTS_WITH_GOODS contract)
        {
            ValidationArgs checkDocContractsArgs = new ValidationArgs(obj);
            ContractsController.CheckDocContracts(obj, contract, checkDocContractsArgs);

            ValidationArgs validationSummaryWarnings = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(validationSummaryWarnings, obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(checkDocContractsArgs, validationSummaryWarnings);
        }

        public override bool CanNavigate
        {
            get
            {
                return true;
            }
        }

        public override BaseForm EditForm
        {
            get
            {
                // Creates a new form on every access.
                return new OrdersForm();
            }
        }

        public override string LockResourceCode
        {
            get
            {
                // This resource code is the name under which orders are locked.
                return "ORDERS";
            }
        }

        public override bool Lockable
        {
            get
            {
                return true;
            }
        }
    }
}
