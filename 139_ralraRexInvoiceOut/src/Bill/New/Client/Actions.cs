/*
 * Grid plugin actions for outgoing bill documents, and the controller they drive. Each row action
 * is enabled by the row's DOC_STATE (SAVE, DEL or PROC). It builds a BillController on the grid,
 * runs one operation on a DataRowItem made from the row, and then refreshes that row by its Guid.
 * BillController loads and saves bills through BILL_BL and registers an optimistic lock feature, a
 * store reminder feature and a document reserve feature. Its state-changing operations run inside
 * LockableObjectOperation and then keep the reservation in step: processing and deletion clear the
 * current reserve, while unprocessing and restoring reload the bill and recompute it.
 */
using ralraRex.Client.Core;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Server;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
using ralraRex.InvoiceOut.Bill.New.Client.Validation;
using ralraRex.InvoiceOut.Bill.New.Server;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Presentations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    /// <summary>
    /// Opens the bill editor in COPY mode for the focused row, which makes Load pass true as
    /// BILL_BL's copy flag. It works through the InventorySessionLock hooks InnerExecute and
    /// InnerIsEnabled, not by implementing IPluginGridAction directly as Delete and Restore do.
    /// </summary>
    public class Copy : ralraRex.Gardelia.InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, System.Data.DataRow row)
        {
            BillController controller = new BillController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.COPY);
        }

        protected override bool InnerIsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return row != null;
        }
    }

    /// <summary>
    /// Offered only for saved bills (DOC_STATE "SAVE"), so processed or already deleted rows cannot
    /// be deleted from the grid.
    /// </summary>
    public class Delete: IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            BillController controller = new BillController(gridController);
            DataRowItem item = new DataRowItem(gridController, row);

            controller.Delete(item);
            // Refreshing by the item's Guid re-reads the row so its DOC_STATE, and with it which
            // actions are enabled, reflects the delete.
            gridController.RefreshRow(item.Guid);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return row != null && Utils.GetString(row, "DOC_STATE") == "SAVE";
        }
    }
    
    /// <summary>
    /// Reverses a delete. It is offered only when DOC_STATE is "DEL", and the controller recomputes
    /// the reserve for the restored bill.
    /// </summary>
    public class Restore: IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            BillController controller = new BillController(gridController);
            DataRowItem item = new DataRowItem(gridController, row);

            controller.Restore(item);
            gridController.RefreshRow(item.Guid);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return row != null && Utils.GetString(row, "DOC_STATE") == "DEL";
        }
    }

    /// <summary>
    /// Processes a saved bill. If the controller's validation fails, the bill stays unprocessed,
    /// but the row is still refreshed.
    /// </summary>
    public class Proc: ralraRex.Gardelia.InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, System.Data.DataRow row)
        {
            BillController controller = new BillController(gridController);
            DataRowItem item = new DataRowItem(gridController, row);

            controller.Proc(item);
            gridController.RefreshRow(item.Guid);
        }

        protected override bool InnerIsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return row != null && Utils.GetString(row, "DOC_STATE") == "SAVE";
        }
    }

    /// <summary>
    /// Reverts a processed bill (DOC_STATE "PROC") through the controller, which then recomputes
    /// the reserve from the reloaded bill.
    /// </summary>
    public class UnProc: ralraRex.Gardelia.InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, System.Data.DataRow row)
        {
            BillController controller = new BillController(gridController);
            DataRowItem item = new DataRowItem(gridController, row);

            controller.UnProc(item);
            gridController.RefreshRow(item.Guid);
        }

        protected override bool InnerIsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return row != null && Utils.GetString(row, "DOC_STATE") == "PROC";
        }
    }

    /// <summary>
    /// Shows the store movements of a processed bill, keyed by the row's Guid.
    /// </summary>
    public class BillMovementAction : IPluginGridAction
    {
        public void Execute(IGridController grid, System.Data.DataRow row)
        {
            System.Guid gui = grid.RowGuid(row);
            StoreMovementForm form = new StoreMovementForm();
            // 22 is the same value that StoreReminderFeatureBill returns as DocumentTypeId.
            form.ShowDocument(22, gui);
        }

        public bool IsEnabled(IGridController grid, System.Data.DataRow row)
        {
            return row != null && Utils.GetString(row, "DOC_STATE") == "PROC";
        }
    }

    /// <summary>
    /// Opens the out-date processing form for a set of bills. It is enabled for every grid state,
    /// even with no row at all.
    /// </summary>
    public class OutdateProcessing : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var OutdateProcessingForm = new ralraRex.Bill.out_date_form();

            var selectedRows = gridController.SelectedRows();

            // A selection takes priority over the focused row. With three selected rows the
            // focused row is ignored; with none, the array holds just the focused row, which may
            // be null.
            var rows = selectedRows.Count > 0
                ? selectedRows.ToArray()
                : new[] { row };

            // With no selection and no focused row, the form gets its parameterless Init instead
            // of a row list, and the method returns before any DataRowItem is built.
            if ((selectedRows.Count < 1) && row == null)
            {
                OutdateProcessingForm.Init();

                OutdateProcessingForm.ShowDialog();

                return;
            }

            // Each grid row is wrapped in a DataRowItem so the form receives items in the same
            // form the controller operations use.
            var rowsDRI = new DataRowItem[rows.Length];

            var i = 0;
            foreach (var data_row in rows)
            {
                rowsDRI[i++] = new DataRowItem(gridController, data_row);
            }

            OutdateProcessingForm.Init(rowsDRI);

            OutdateProcessingForm.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
    }

    /// <summary>
    /// Client-side controller for BILL documents. It adapts BILL_BL to the BaseObjectController
    /// editing, locking and navigation framework and sequences each state change with reserve
    /// upkeep.
    /// </summary>
    public class BillController : BaseObjectController
    {
        /// <summary>
        /// Creates a controller with no grid, by passing null to the grid constructor.
        /// </summary>
        public BillController()
            : this(null)
        {
        }

        public BillController(IGridController gridController)
            : base(gridController)
        {
            _bl = new BILL_BL();

            AddFeature(new OptimisticLockDocumentFeature());
            AddFeature(new StoreReminderFeatureBill());
            // The reserve feature is kept in a field as well as registered, because
            // ValidateAndProc calls it directly and the Reserve property exposes it.
            _reserve = new DocumentReserveFeature();
            AddFeature(_reserve);

        }

        private readonly DocumentReserveFeature _reserve;
        private readonly BILL_BL _bl;

        public DocumentReserveFeature Reserve
        {
            get { return _reserve; }
        }

        public override BaseForm EditForm
        {
            get { return new BillFormNew(); }
        }

        public override bool CanNavigate
        {
            get
            {
                return true;
            }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        /// <summary>
        /// The resource code "BILL" is used for object locking, which is enabled because Lockable
        /// returns true.
        /// </summary>
        public override string LockResourceCode
        {
            get
            {
                return "BILL";
            }
        }

        /// <summary>
        /// A bill is editable only while DOC_STATE is "SAVE". Passing an object that is not a BILL
        /// throws InvalidCastException at the cast.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var bill = (BILL)editObject;
            return bill.DOC_STATE == "SAVE";
        }

        public override ralraRex.CommonEx.Base.ObjectController.IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // ADD mode passes Guid.Empty, so no existing row's Guid is used. The second argument
            // is true only for COPY, for example when the Copy action runs.
            return _bl.Load(editMode == EEditMode.ADD ? System.Guid.Empty : dataRowItem.Guid, editMode==EEditMode.COPY);
        }

        /// <summary>
        /// Builds an XML document with an "XML" root, lets the caller's addNode append a node for
        /// each row, and hands the document to BILL_BL to turn into items. An empty list sends only
        /// the root.
        /// </summary>
        public List<BILL_ITEM> LoadItems(AddNodeDelegate addNode, List<DataRowItem> rows)
        {
            var doc = new System.Xml.XmlDocument();
            var root = Utils.AddNode(doc, "XML");

            foreach (var row in rows)
            {
                addNode(row, root);
            }

            return _bl.LoadItems(doc);
        }

        /// <summary>
        /// Per-item validation that ValidateAndProc attaches as obj.ValidateItem. Cell-level checks
        /// depend on the edited field, while item-level checks cover store and balance. The
        /// contract check at the end runs for every level, including the default.
        /// </summary>
        public void ValidateItem(object sender, BILL obj, CONTRACTS_WITH_GOODS contract, ralraRex.CommonEx.Base.Validation.ValidationArgs e)
        {
            BILL_ITEM item = (BILL_ITEM)e.Item;
            switch (e.Level)
            {
                case ralraRex.CommonEx.Base.Validation.ValidationLevel.GridCell:
                    // An edited quantity is checked three ways: the value itself, the lot remains,
                    // and whether it fits a weight item.
                    if (e.FieldName == "QUANTITY")
                    {
                        e.AddError(new InvalidQuantityValidationError(item));
                        e.AddError(new InvalidLotRemainsValidationError(item));
                        e.AddError(new InvalidWeightQuantityValidationError(item.QUANTITY, item.IS_WEIGHT));
                    }

                    if (e.FieldName == "LOT_DOC_DATE")
                        e.AddError(new ralraRex.CommonEx.Validation.InvalidLotDocDateValidationError(obj.DOC_DATE, item.LOT_DOC_DATE));

                    if (e.FieldName == "BEST_BEFORE")
                        e.AddError(new InvalidBestBeforeValidationError(obj, item));

                    if (e.FieldName == "GOODS")
                    {
                        e.AddError(new DuplicateGoodsValidationError(obj, item));
                    }

                    if (e.FieldName == "PRICE_SAL")
                    {
                        e.AddError(new RetailPriceBelowSupplierPriceValidationWarning(item));
                    }
                    break;
                case ralraRex.CommonEx.Base.Validation.ValidationLevel.GridItem:
                    e.AddError(new InvalidLotStoreValidationError(obj, item));

                    e.AddError(new ralraRex.CommonEx.Validation.BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.Bill, obj.Items, item));
                    break;
                default: break;
            }

            ralraRex.Contracts.Client.Contract.ContractsController.IsValidDocItem(obj, contract, e);
        }

        /// <summary>
        /// Header-level errors go into args, including the contract checks, while summary warnings
        /// for the items go into the separate argsW. The combined call decides whether to continue;
        /// false makes ValidateAndProc stop before processing.
        /// </summary>
        public bool ValidateObject(BILL obj, CONTRACTS_WITH_GOODS contract)
        {
            var args = new ralraRex.CommonEx.Base.Validation.ValidationArgs(obj);
            args.AddError(new InvalidDocDateValidationError(obj));
            args.AddError(new InvalidStoreValidationError(obj));
            args.AddError(new InvalidBuyerValidationError(obj));
            args.AddError(new InvalidItemsValidationError(obj));
            args.AddError(new InvalidContractorPayValidationErorr(obj));
            args.AddError(new InvalidEndReservationDateValidationError(obj));

            ralraRex.Contracts.Client.Contract.ContractsController.CheckDocContracts(obj, contract, args);

            var argsW = new ralraRex.CommonEx.Base.Validation.ValidationArgs(obj);
            ralraRex.CommonEx.Base.Validation.ValidationUtils.GetValidationItemSummaryWarnings(argsW, obj.Items);

            return ralraRex.CommonEx.Base.Validation.ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args, argsW);
        }

        public void Proc(DataRowItem item)
        {
            // The validation and processing run inside LockableObjectOperation. The grid refresh
            // comes after it, whether or not validation passed.
            LockableObjectOperation(ValidateAndProc, item);
            RefreshGrid(item);
        }

        private void ValidateAndProc(DataRowItem item)
        {
            // The bill is reloaded by its Guid rather than taken from the grid, and the reserve
            // feature completes it before validation sees it.
            BILL obj = _bl.Load(item.Guid, false);
            _reserve.LoadComplete(obj, false, EEditMode.MODIFY);
            CONTRACTS_WITH_GOODS contract = (new CONTRACTS_BL()).LoadWithGoods(obj.ID_CONTRACTS_GLOBAL);

            // The delegate captures obj and contract, so every item validation triggered during
            // ValidateObject checks against this same bill and contract.
            obj.ValidateItem =
                delegate(object sender, ralraRex.CommonEx.Base.Validation.ValidationArgs e)
                {
                    ValidateItem(sender, obj, contract, e);
                };
            // When validation fails, nothing is processed and the reserve is left untouched.
            if (!ValidateObject(obj, contract))
                return;

            // The current reserve is cleared only after processing succeeds.
            _bl.Proc(item);
            (new DocumentReserve()).ClearCurrentReserve(item.Guid);
        }

        public void UnProc(DataRowItem item)
        {
            LockableObjectOperation(UnProcAndActualReserve, item);
            RefreshGrid(item);
        }

        private void UnProcAndActualReserve(DataRowItem item)
        {
            // The bill is unprocessed first and reloaded in MODIFY mode afterwards, so the reserve
            // is recomputed from the bill's state after unprocessing.
            _bl.UnProc(item);
            BILL obj = (BILL)Load(item, EEditMode.MODIFY);
            (new DocumentReserve()).ActualCurrentReserve(obj);
        }

        public void Delete(DataRowItem item)
        {
            LockableObjectOperation(DeleteAndClearReserve, item);
            RefreshGrid(item);
        }

        private void DeleteAndClearReserve(DataRowItem item)
        {
            // Deleting the bill also clears its current reserve.
            _bl.Delete(item);
            (new DocumentReserve()).ClearCurrentReserve(item.Guid);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(RestoreAndActualReserve, item);
            RefreshGrid(item);
        }

        private void RestoreAndActualReserve(DataRowItem item)
        {
            // As in UnProcAndActualReserve, restoring comes first and the reserve is recomputed
            // from the reloaded bill.
            _bl.Restore(item);
            BILL obj = (BILL)Load(item, EEditMode.MODIFY);
            (new DocumentReserve()).ActualCurrentReserve(obj);
        }

        public override void Save(ralraRex.CommonEx.Base.ObjectController.IBusinessObject item)
        {
            _bl.Save((BILL)item);
        }

        /// <summary>
        /// Store reminder for bills under the mnemocode "BILL". It reads and writes the bill's
        /// ID_STORE and ignores storeTypeCheckMode.
        /// </summary>
        internal class StoreReminderFeatureBill : StoreReminderFeature
        {
            protected override int DocumentTypeId
            {
                get { return 22; }
            }

            protected override string Mnemocode
            {
                get { return "BILL"; }
            }

            protected override long GetStore(object editObject, int storeTypeCheckMode)
            {
                BILL obj = (BILL)editObject;

                return obj.ID_STORE;
            }

            /// <summary>
            /// Setting the store also replaces ID_CONTRACTOR_PAY with that store's contractor, so
            /// picking a store changes the paying contractor too.
            /// </summary>
            protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
            {
                BILL obj = (BILL)editObject;

                obj.ID_STORE = idStore;
                obj.ID_CONTRACTOR_PAY = GetContractorByStore(idStore);
            }

            /// <summary>
            /// Looks up the contractor of a store with a parameterized query and converts the
            /// scalar result with Utils.GetLong.
            /// </summary>
            private static long GetContractorByStore(long idStore)
            {
                object val = CustomDataService.ExecText(
                    @"SELECT ID_CONTRACTOR FROM STORE WHERE ID_STORE = @ID",
                    new[]{
                        CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.BigInt, idStore)
                    }
                ).AsScalar();

                return Utils.GetLong(val);
            }
        }

    }
}
