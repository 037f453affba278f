/*
 * Manages one kind of stock movement document and its rows. It loads, saves, processes,
 * unprocesses, deletes, restores and marks goods as sent by passing each call to one
 * business-layer object. The state-changing grid actions run inside LockableObjectOperation and
 * then refresh the grid row, and most of them also update the document's reserve through
 * DocumentReserve. Validation combines document-level checks, per-row checks attached as a
 * delegate on the document, and a supplier data validator. That validator is built in Init from
 * condition parameters and supplier checks that are loaded once when the controller is
 * constructed, so Init must finish before any validation runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Validation;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.InterfirmMoving.Client.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.Server.Core.LgotaMovings;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using ralraRex.Client.Core;

namespace ralraRex.InterfirmMoving.Client {
    public class InterfirmMovingController : BaseObjectController {
        /// <summary>
        /// Every server call goes through this one instance, except the contract-item reload in
        /// ValidateObject, which creates a new business object.
        /// </summary>
        private readonly INTERFIRM_MOVING_BL _bl = new INTERFIRM_MOVING_BL();
        private readonly LgotaMovingsValidationFactory _lgotaMovingsValidationFactory = new LgotaMovingsValidationFactory();
        /// <summary>
        /// The same cache is handed to InvalidLotTaskProgramStoreValidationError each time a row is
        /// validated, so it is shared across all documents this controller checks.
        /// </summary>
        private LotTaskProgramStoreCache _lotTaskProgramStoreCache;
        /// <summary>
        /// Kept as a field, not just registered, so that ValidateAndProc can call LoadComplete on
        /// it and callers can reach it through Reserve.
        /// </summary>
        private DocumentReserveFeature _reserve;
        /// <summary>
        /// Only one of these two flags applies to a given document; ValidateObject picks it
        /// according to whether the source store passes IsLgotaStore.
        /// </summary>
        private bool _retailStoreRequired;
        private bool _lgotaStoreRequired;
        /// <summary>
        /// Loaded once in Init and reused by ValidateItems, which builds a fresh supplier validator
        /// from them on each call.
        /// </summary>
        private IList<SupplierCheckProjection> _checkProjections;
        private IList<PRICING_CONDITION_PARAM> _conditionParams;
        private ISupplierDataValidator _supplierDataValidator;

        public InterfirmMovingController(ralraRex.MetaData.Core.IGridController gridController)
            : base(gridController) {
            Init();
        }

        private void Init() {
            // Must be loaded before the expression factory below is created, because the factory
            // is built from these parameters.
            _conditionParams = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();

            _checkProjections = new SupplierDataChecks_BL().LoadSupplierChecks();
            var expressionFactory = new SettingsExpressionFactory(_conditionParams, new CachedHierarchicalTableProvider());
            // Only the delegate that Load attaches uses this shared validator; ValidateItems
            // replaces that delegate with one that holds its own validator.
            _supplierDataValidator = SupplierDataCheckController.CreateValidator(expressionFactory, _checkProjections,
                                                                                 new EntityCache());

            AddFeature(new OptimisticLockDocumentFeature());
            AddFeature(new StoreReminderFeatureInterfirmMoving());
            _reserve = new DocumentReserveFeature();
            AddFeature(_reserve as ObjectControllerFeature);
            //Кэш
            _lotTaskProgramStoreCache = new LotTaskProgramStoreCache(null);
            // A flag is true only when the option value is exactly "1"; any other value leaves
            // store selection under the default check.
            _retailStoreRequired = OptionsEx.ClientConfig.GetSysOption("INTERFIRM_MOVING_STORE_REQUIRED").VALUE == "1";
            _lgotaStoreRequired = OptionsEx.ClientConfig.GetSysOption("LGOTA_INTERFIRM_MOVING_STORE_REQUIRED").VALUE == "1";

        }

        public DocumentReserveFeature Reserve {
            get { return _reserve; }
        }

        /// <summary>
        /// Возможна ли навигация
        /// </summary>
        public override bool CanNavigate {
            get { return true; }
        }

        public override BaseForm EditForm {
            get { return new InterfirmMovingForm(); }
        }

        public override string LockResourceCode {
            get { return "INTERFIRM_MOVING"; }
        }

        public override bool Lockable {
            get { return true; }
        }

        public event EventHandler DocumentSaved;

        /// <summary>
        /// Опередляет возможность изменения объекта
        /// </summary>
        /// <param name="editObject">Документ, который предполагается редактировать</param>
        /// <returns>Возможность модификации объекта</returns>
        public override bool CanModifyObject(IBusinessObject editObject) {
            var obj = (INTERFIRM_MOVING)editObject;

            // Only documents in state "SAVE" can be edited, and Load and ValidateItems attach the
            // row-validation delegate only to such documents.
            return obj.DOCUMENT_STATE == "SAVE";
        }



        /// <summary>
        /// Загружает перемещение между юр лицами
        /// </summary>
        /// <param name="dataRowItem"></param>
        /// <returns></returns>
        public override IBusinessObject Load(MetaData.Client.DataRowItem dataRowItem, MetaData.Core.EEditMode editMode) {

            // Insert mode, or a null row in any mode, yields Guid.Empty. For example, edit mode
            // with a null row gives Guid.Empty, and the next check returns null; insert mode
            // passes Guid.Empty on to _bl.Load.
            var guid = editMode == MetaData.Core.EEditMode.EmInsert || dataRowItem == null ? Guid.Empty : dataRowItem.Guid;
            if (guid == Guid.Empty && editMode != MetaData.Core.EEditMode.EmInsert) {
                return null;
            }

            // The second argument is true only in view mode.
            var obj = _bl.Load(guid, editMode == MetaData.Core.EEditMode.EmView);
            // For base document type 12, the base document's contract items are appended here, so
            // row checks and ValidateObject can see them without reloading.
            if (obj.BASE_DOC_TYPE == 12) {
                obj.ContractItems.AddRange(_bl.GetSupplyContractItems(obj.ID_BASE_DOC, obj.ID_INTERFIRM_MOVING_GLOBAL));
            }

            if (CanModifyObject(obj)) {
                // proc is false here, so the checks triggered from the editor only warn, and rows
                // get the marking warning rather than the error.
                obj.ValidateItem =
                    delegate(object sender, ValidationArgs args) { ValidateItem(obj, _supplierDataValidator, SupplierDataCheckValidationState.Edit, args, false); };
            }
            return obj;
        }

        /// <summary>
        /// Сохраняет перемещение между юр лицами
        /// </summary>
        /// <param name="item"></param>
        public override void Save(IBusinessObject item) {
            // DocumentSaved is raised only after the save call returns. If the save throws, no
            // subscriber is notified.
            _bl.Save((INTERFIRM_MOVING)item);

            if (DocumentSaved != null)
                DocumentSaved(this, EventArgs.Empty);
        }


        public void Proc(MetaData.Client.DataRowItem item) {
            // RefreshGrid runs after the locked operation returns, including when validation
            // stopped the processing step.
            LockableObjectOperation(ValidateAndProc, item);
            RefreshGrid(item);
        }

        private void ValidateAndProc(MetaData.Client.DataRowItem item) {
            var interfirmMovement = (INTERFIRM_MOVING)Load(item, MetaData.Core.EEditMode.EmEdit);
            // The reserve is loaded for every document except one that has base type 58 and a
            // non-empty base document id.
            if (interfirmMovement.BASE_DOC_TYPE != 58
                || interfirmMovement.ID_BASE_DOC == Guid.Empty)
            {
                _reserve.LoadComplete(interfirmMovement, false, MetaData.Core.EEditMode.EmEdit);
            }

            // Here proc is true, so failed row checks become errors rather than warnings. The
            // zero-quantity error and the factory's error are added on top of the standard
            // document checks.
            if (!ValidateObject(interfirmMovement, true,
                new ZeroQuantityValidationError(interfirmMovement),
                _lgotaMovingsValidationFactory.CreateError(interfirmMovement.ID_STORE_FROM_MAIN, interfirmMovement.ID_STORE_TO_MAIN, interfirmMovement.ID_CONTRACTOR_TO)))
                return;

            // Processing on the server happens only after validation passes; the reserve is
            // cleared only after processing succeeds.
            _bl.Proc(item);

            new DocumentReserve().ClearCurrentReserve(interfirmMovement.ID_INTERFIRM_MOVING_GLOBAL);
        }

        public void UnProc(MetaData.Client.DataRowItem item) {
            LockableObjectOperation(LockableUnProc, item);
            RefreshGrid(item);
        }

        private void LockableUnProc(MetaData.Client.DataRowItem item) {
            // The document is unprocessed first and then reloaded, so the reserve is rebuilt from
            // its state after the change.
            _bl.UnProc(item);

            var interfirmMovement = (INTERFIRM_MOVING)Load(item, MetaData.Core.EEditMode.EmEdit);
            new DocumentReserve().ActualCurrentReserve(interfirmMovement);
        }

        public void Del(MetaData.Client.DataRowItem item) {
            LockableObjectOperation(DeleteAndClearReserve, item);
            RefreshGrid(item);
        }

        private void DeleteAndClearReserve(MetaData.Client.DataRowItem item) {
            // The reserve is cleared by the grid row's Guid after deletion, without loading the
            // document.
            _bl.Delete(item);

            new DocumentReserve().ClearCurrentReserve(item.Guid);
        }

        public void Restore(MetaData.Client.DataRowItem item) {
            LockableObjectOperation(RestoreAndActualReserve, item);
            RefreshGrid(item);
        }

        private void RestoreAndActualReserve(MetaData.Client.DataRowItem item) {
            // Restore first, then reload, so ActualCurrentReserve works from the restored
            // document.
            _bl.Restore(item);

            var interfirmMovement = (INTERFIRM_MOVING)Load(item, MetaData.Core.EEditMode.EmEdit);
            new DocumentReserve().ActualCurrentReserve(interfirmMovement);
        }

		public void GoodsSent(MetaData.Client.DataRowItem item) {
			// Unlike the other grid actions, this one runs no validation and does not touch the
			// reserve.
			LockableObjectOperation(_bl.GoodsSent, item);
            RefreshGrid(item);
		}

        public bool IsContractorself(long idContractor) {
            return _bl.IsContractorSelf(idContractor);
        }

        public DataTable GetMovementLots(System.Xml.XmlDocument doc, long idStore, Guid idStorePlace) {
            return _bl.GetMovementLots(doc, idStore, idStorePlace);
        }

        public List<INTERFIRM_MOVING_ITEM> LoadStoreAndTCDItems(INTERFIRM_MOVING movement, long idStore, List<ralraRex.Client.Core.TCD.TCD_LOT_DATA> tcdDataList) {
            return _bl.LoadStoreAndTCDItems(movement, idStore, tcdDataList);
        }

        public List<INTERFIRM_MOVING_ITEM> LoadDocItems(Guid idDoc) {
            return _bl.LoadDocItems(idDoc);
        }

        public List<long> GetStoresToByLots(IEnumerable<INTERFIRM_MOVING_ITEM> lotItems, long idContractor, long excludedStoreId) {
            return _bl.GetStoresToByLots(lotItems, idContractor, excludedStoreId);
        }

        public bool IsLgotaStore(long storeId) {
            return _bl.IsLgotaStore(storeId);
        }

        public List<INTERFIRM_MOVING_CONTRACT_ITEM> LoadItemsBySupplyContract(Guid idContractsGlobal, long idStore, out List<INTERFIRM_MOVING_ITEM> lotItems,
                                                                              Guid idInterfirmMovingGlobal) {
            // lotItems is filled by the business layer through the out parameter; the contract
            // item list is returned unchanged.
            List<INTERFIRM_MOVING_CONTRACT_ITEM> contractGoodItems = _bl.LoadItemsBySupplyContract(idContractsGlobal, idStore, out lotItems,
                                                                                                   idInterfirmMovingGlobal);
            
            return contractGoodItems;
        }

        public void ValidateItem(INTERFIRM_MOVING obj, ISupplierDataValidator supplierDataValidator,
                                 SupplierDataCheckValidationState state,
                                 ValidationArgs args, bool proc) {
            var item = (INTERFIRM_MOVING_ITEM)args.Item;
            // Outside processing, every problem found for the row is reported as a warning only.
            args.OnlyWarn = !proc;
            switch (args.Level) {
                case ValidationLevel.Element:
                    // Element-level checks depend on the edited field. Fields other than QUANTITY
                    // and LOT_FROM_NAME get no element check here, but the supplier validator
                    // below still runs for them.
                    if (args.FieldName == "QUANTITY") {
                        args.AddError(new InvalidLotRemainsValidationError(obj, item));
                        args.AddError(new InvalidWeightQuantityValidationError(item.QUANTITY, item.IS_WEIGHT));
                    }
                    if (args.FieldName == "LOT_FROM_NAME") {
                        args.AddError(new InvalidLotDocDateValidationError(obj.DATE, item.LOT_DOC_DATE));
                    }
                    break;
                case ValidationLevel.Row:
                    args.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.INTERFIRM_MOVING,
                                                                       obj.Items, item));
                    args.AddError(new InvalidLotTaskProgramStoreValidationError(_lotTaskProgramStoreCache, obj, item));
                    args.AddError(new InvalidContractItemValidationError(obj, item));
                    // Processing raises the marking check as an error; editing raises only the
                    // matching warning.
                    if (proc)
                        args.AddError(new InvalidInterfirmMovingItemKizValidationError(obj, item));
                    else
                        args.AddError(new InvalidInterfirmMovingItemKizValidationWarning(obj, item));

                    break;
            }

            // The supplier validator runs at every validation level, after the level-specific
            // checks. A null validator skips this step.
            if (supplierDataValidator != null) {
                supplierDataValidator.Validate
                    (
                    new InterfirmMovementSupplierDataCheckEnvironment(obj),
                    new InterfirmMovementSupplierDataCheckItem(item), args, state
                    );
            }
        }

        /// <summary>
        /// Replaces any delegate set by Load so that row checks use the given proc flag. Documents
        /// that cannot be modified keep whatever delegate they already had.
        /// </summary>
        public void ValidateItems(IBusinessObject item, bool proc) {

            var obj = (INTERFIRM_MOVING)item;

            if (CanModifyObject(obj)) {
                var expressionFactory = new SettingsExpressionFactory(_conditionParams, new CachedHierarchicalTableProvider());
                var supplierDataValidator = SupplierDataCheckController.CreateValidator(expressionFactory, _checkProjections,
                                                                                        new EntityCache());

                obj.ValidateItem =
                    delegate(object sender, ValidationArgs args) { ValidateItem(obj, supplierDataValidator, SupplierDataCheckValidationState.Edit, args, proc); };
            }
        }

        /// <summary>
        /// Проверяет объект.
        /// </summary>
        /// <param name="editObject"></param>
        /// <param name="validators"></param>
        /// <returns></returns>
        public bool ValidateEditedObject(IBusinessObject editObject, params IValidationError[] validators) {

            List<IValidationError> validatorList;
            // An explicit null array becomes an empty list, so ValidateObject always gets a
            // non-null array with proc set to false.
            if (validators != null)
                validatorList = new List<IValidationError>(validators);
            else
                validatorList = new List<IValidationError>();

            return ValidateObject(editObject, false, validatorList.ToArray());
        }


        public bool ValidateObject(IBusinessObject editObject, bool proc, params IValidationError[] validators) {
            // This must run before validation so that row checks triggered during validation use
            // the right proc mode.
            ValidateItems(editObject, proc);

            var obj = (INTERFIRM_MOVING)editObject;
            var validationArgs = new ValidationArgs(editObject);

            // For example, when the source store is an lgota store, the
            // LGOTA_INTERFIRM_MOVING_STORE_REQUIRED option decides whether stores are required;
            // otherwise INTERFIRM_MOVING_STORE_REQUIRED does.
            var requiredCheck = IsLgotaStore(obj.ID_STORE_FROM_MAIN) ? _lgotaStoreRequired : _retailStoreRequired;
            validationArgs.AddError(new InvalidDocStoresValidationError(obj, requiredCheck));
            validationArgs.AddError(new InvalidStoreClientValidationError(obj));
            validationArgs.AddError(_lgotaMovingsValidationFactory.CreateWarning(obj.ID_STORE_FROM_MAIN, obj.ID_STORE_TO_MAIN, obj.ID_CONTRACTOR_TO));
            validationArgs.AddError(new InvalidStoreHubValidationError(obj));

            // Caller-supplied checks are added after the standard document checks.
            if (validators != null) {
                foreach (var validator in validators) {
                    validationArgs.AddError(validator);
                }
            }

            if (obj.BASE_DOC_TYPE == 12) {
                // Contract items are fetched only when the list is still empty, so a document
                // loaded through Load does not get them twice.
                if (obj.ContractItems.Count == 0) {
                    obj.ContractItems.AddRange(new INTERFIRM_MOVING_BL().GetSupplyContractItems(obj.ID_BASE_DOC, obj.ID_INTERFIRM_MOVING_GLOBAL));
                }
                validationArgs.AddError(new InvalidContractItemsValidationWarning(obj));
            }

            //Проверка, что заполнен товар документа
            var goodsSentValidationArgs = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(goodsSentValidationArgs, obj.Items);

            // A false result makes ValidateAndProc return before any server processing or reserve
            // change.
            return
                ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs, goodsSentValidationArgs);
        }
    }
}
