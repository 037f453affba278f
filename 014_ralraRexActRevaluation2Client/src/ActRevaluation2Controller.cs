/*
 * Drives the revaluation act document form, from loading and validating a document to processing,
 * unprocessing, deleting and restoring it, while keeping stock reserves in step. The constructor
 * registers optimistic locking, store reminder and reserve features and creates the two request
 * caches. Load builds a fresh supplier data validator on every call and attaches ValidateItem only
 * to modifiable documents. ValidateItem and Validate both read the validator and the supplier
 * check state field, so supplier checks run only after a successful Load. The public operations
 * wrap private workers in LockableObjectOperation and refresh the grid, except that Proc skips the
 * refresh in auto-create mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Client;
using ralraRex.ActRevaluation2.Client.Validation;
using ralraRex.ActRevaluation2.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Validation;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.Pricing.Compilation;
using SupplierDataCheckLogic = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.ActRevaluation2.Client
{
    /// <summary>
    /// Контроллер формы переоценки товара.
    /// </summary>
    public class ActRevaluation2Controller : BaseObjectController
    {
        /// <summary>
        /// Business logic object through which every load, save, proc, unproc, delete, restore and
        /// item query in this controller goes.
        /// </summary>
        private readonly ACT_REVALUATION2_BL _bl = new ACT_REVALUATION2_BL();
        /// <summary>
        /// ISG request cache shared with the ISG validation errors built in ValidateItem and
        /// Validate, so they all look up the same data.
        /// </summary>
        private readonly RevaluationIsgRequestCache _isgRequestCache;
        /// <summary>
        /// Regular request cache read by CreateValidationArgs, and only for documents whose
        /// REQUEST_TYPE is null or empty.
        /// </summary>
        private readonly RevaluationRequestCache _requestCache;
        private readonly DocumentReserveFeature _reserve;
        /// <summary>
        /// Validate sets this to NotPassed at its start and to Passed in its finally block. Any
        /// item validation that runs while Validate executes therefore hands NotPassed to the
        /// supplier validator, and any later one hands it Passed.
        /// </summary>
        private SupplierDataCheckLogic.SupplierDataCheckValidationState _supplierDataCheckValidationState;
        /// <summary>
        /// Null until Load has run at least once; while null, both ValidateItem and Validate skip
        /// supplier data checks.
        /// </summary>
        private ISupplierDataValidator _supplierDataValidator;
        /// <summary>
        /// Set only by the two-argument constructor. When true it turns on logging of failures,
        /// forces the base request check in ValidateItem, makes Validate ignore warnings, and
        /// suppresses the grid refresh after Proc.
        /// </summary>
        private bool _autoCreate;

        public ActRevaluation2Controller(
            IGridController gridController) : base(gridController)
        {
            // The reserve feature is kept in a field as well as registered, so that Reserve and
            // the proc, unproc and restore workers can reach the same instance.
            AddFeature(new OptimisticLockDocumentFeature());
            AddFeature(new StoreReminderFeatureRevaluation());
            _reserve = new DocumentReserveFeature();
            AddFeature(_reserve);
            _requestCache = new RevaluationRequestCache();
            _isgRequestCache = new RevaluationIsgRequestCache();
        }

        /// <summary>
        /// Chains to the single-argument constructor, so both modes get the same features and
        /// caches and differ only in _autoCreate.
        /// </summary>
        public ActRevaluation2Controller(
            IGridController gridController, bool autoCreate)
            : this(gridController)
        {
            _autoCreate = autoCreate;
        }


        // Представляет доступ к информации о резервах по документу.
        public DocumentReserveFeature Reserve
        {
            get { return _reserve; }
        }


        /// <summary>
        /// Создает или возвращает форму редактирования.
        /// </summary>
        public override BaseForm EditForm
        {
            // Returns a new form instance on every read.
            get { return new ActRevaluation2Form(); }
        }

        /// <summary>
        /// Возвращает кэш заявок на переоценку
        /// </summary>
        public RevaluationRequestCache RequestCache
        {
            get { return _requestCache; }
        }

        /// <summary>
        /// Возвращает признак, разрешающий блокировку.
        /// </summary>
        public override bool Lockable
        {
            get { return true; }
        }

        /// <summary>
        /// Возвращает тип данных для идентификации блокируемых объектов.
        /// </summary>
        public override string LockResourceCode
        {
            // Lock resource code; it differs from the "ACT_REVALUATION" mnemocode used by the
            // store reminder feature.
            get { return "ACT_REVALUATION2"; }
        }

        /// <summary>
        /// Возвращает значение, указывающее, поддерживает ли контроллер навигацию.
        /// </summary>
        public override bool CanNavigate
        {
            get { return true; }
        }

        public RevaluationIsgRequestCache IsgRequestCache
        {
            get { return _isgRequestCache; }
        }

        /// <summary>
        /// Загружает объект, связанный с элементом данных.
        /// </summary>
        /// <param name="item">Элемент данных, для которого необходимо загрузить объект.</param>
        /// <param name="editMode">Режим, в котором объект создается/редактируется.</param>
        /// <returns>Объект, связанный с элементом данных.</returns>
        public override IBusinessObject Load(
           DataRowItem item, EEditMode editMode)
        {
            // In NEW mode the id is forced to Guid.Empty even when an item is passed, so the
            // business logic creates a new document. In any other mode, a null item or an item
            // with an empty Guid makes Load return null before anything is loaded. In that case
            // the supplier validator is not rebuilt.
            Guid idObj = (item != null && editMode != EEditMode.NEW) ? item.Guid : Guid.Empty;
            if (idObj == Guid.Empty && editMode != EEditMode.NEW)
            {
                return null;
            }

            // The second argument is true only in VIEW mode.
            ACT_REVALUATION2 document = _bl.Load(idObj, editMode == EEditMode.VIEW);
            // Pricing parameter types and supplier checks are reloaded on each call, and the
            // resulting validator replaces the previous one. Validation therefore always uses the
            // checks current at the latest Load.
            IList<PRICING_CONDITION_PARAM> parameterTypes = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
            SettingsExpressionFactory settingsExpressionFactory =
                new SettingsExpressionFactory(parameterTypes, new CachedHierarchicalTableProvider());
            IList<SupplierCheckProjection> supplierDataChecks =
                new SupplierDataChecks_BL().LoadSupplierChecks();
            _supplierDataValidator =
                SupplierDataCheckController.CreateValidator(settingsExpressionFactory, supplierDataChecks, new EntityCache());
            // Per-item validation is attached only when CanModifyObject is true, that is in state
            // "SAVE" with OPT_PRICE false. Read-only documents get no ValidateItem callback here,
            // whereas ValidateAndRestore attaches it unconditionally.
            if (CanModifyObject(document))
            {
                document.ValidateItem = ValidateItem;
            }

            return document;
        }

        /// <summary>
        /// Save объект
        /// </summary>
        public override void Save(IBusinessObject item)
        {
            // The item must be an ACT_REVALUATION2, otherwise the cast throws. The
            // RevaluationRequestNew timer is invoked only after the save returns without an
            // exception.
            _bl.Save((ACT_REVALUATION2)item);
            Timers.Instance.Invoke(Timers.RevaluationRequestNew);
        }


        public ACT_REVALUATION2_ITEM LoadItem(Guid idActRevaluationGlobal, Guid idLotGlobal, long idStore)
        {
            return _bl.LoadItem(idActRevaluationGlobal, idLotGlobal, idStore);
        }


        public List<ACT_REVALUATION2_ITEM> LoadItems(Guid idActRevaluationGlobal, Guid idDocument, long idStore)
        {
            return _bl.LoadItems(idActRevaluationGlobal, idDocument, idStore);
        }

        /// <summary>
        /// Loads items by store and revaluation reason through the named stored procedure, passed
        /// through unchanged.
        /// </summary>
        public List<ACT_REVALUATION2_ITEM> LoadItems(long idStore, Guid idRevaluationReason,
            string storedProcedure, Guid idActRevaluationGlobal)
        {
            return _bl.LoadItems(idStore, idRevaluationReason, storedProcedure, idActRevaluationGlobal);
        }

        public List<ACT_REVALUATION2_ITEM> LoadItems(long idStore, Guid idActRevaluationGlobal, DateTime bestBefore)
        {
            return _bl.LoadItems(idStore, idActRevaluationGlobal, bestBefore);
        }

        /// <summary>
        /// Item validation callback: FIELD level adds checks chosen by the edited field name, and
        /// ROW level adds the whole-row checks. Supplier data validation then runs for any level,
        /// including levels the switch does not handle. For example, editing RETAIL_PRICE_VAT adds
        /// three entries: the VAT price error, a CheckPrice warning and a CheckAllowPriceUp error.
        /// </summary>
        public void ValidateItem(object sender, ValidationArgs args)
        {
            // The sender must be an ACT_REVALUATION2 and args.Item an ACT_REVALUATION2_ITEM,
            // otherwise these casts throw.
            ACT_REVALUATION2 document = (ACT_REVALUATION2)sender;
            ACT_REVALUATION2_ITEM element = (ACT_REVALUATION2_ITEM)args.Item;
            switch (args.Level)
            {
                case ValidationLevel.FIELD:
                    // The field checks are independent ifs on exact field name strings; a name
                    // that matches none adds nothing at FIELD level.
                    if (args.FieldName == "QUANTITY")
                    {
                        args.AddError(new InvalidQuantityValidationError(element));
                        args.AddError(new InvalidLotRemainsValidationError(document, element));
                        args.AddError(new InvalidWeightQuantityValidationError(element.QUANTITY, element.IS_WEIGHT));
                    }
                    if (args.FieldName == "GOODS")
                    {
                        args.AddError(new GenericRevaluationRequestValidationError(
                            RevaluationRequestValidationType.CheckGoods, CreateValidationArgs(document, element)));
                    }
                    if (args.FieldName == "RETAIL_ADPRICE")
                    {
                        // The advertising price check is added as a warning rather than an error.
                        args.AddError(new GenericRevaluationRequestValidationWarning(
                          RevaluationRequestValidationType.CheckAdprice, CreateValidationArgs(document, element)));
                    }
                    if (args.FieldName == "RETAIL_PRICE")
                    {
                        args.AddError(new InvalidRetailPriceValidationError(element));
                    }
                    if (args.FieldName == "RETAIL_PRICE_VAT")
                    {
                        args.AddError(new InvalidRetailPriceVatValidationError(element));
                        args.AddError(new GenericRevaluationRequestValidationWarning(
                            RevaluationRequestValidationType.CheckPrice, CreateValidationArgs(document, element)));
                        args.AddError(new GenericRevaluationRequestValidationError(
                           RevaluationRequestValidationType.CheckAllowPriceUp, CreateValidationArgs(document, element)));
                    }
                    if (args.FieldName == "BEST_BEFORE")
                    {
                        args.AddError(new GenericRevaluationRequestValidationError(
                            RevaluationRequestValidationType.CheckMinBestBefore, CreateValidationArgs(document, element)));
                        args.AddError(new GenericRevaluationRequestValidationError(
                            RevaluationRequestValidationType.CheckMaxBestBefore, CreateValidationArgs(document, element)));
                    }
                    if (args.FieldName == "ISG")
                    {
                        args.AddError(new InvalidItemIsgValidationError(document, element, _isgRequestCache));
                    }
                    break;
                case ValidationLevel.ROW:

                    // Compares the document DATE with the lot's document date for the row.
                    args.AddError(new InvalidLotDocDateValidationError(document.DATE, element.LOT_DOC_DATE));
                    args.AddError(new DuplicateLotsValidationError(document, element));
                    args.AddError(new InvalidLotStoreValidationError(document, element));
                    // The balance check receives all document items together with the current one,
                    // so it can compare the row against the rest.
                    args.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.ACT_REVALUATION2, document.Items,
                      element));
                    args.AddError(new GenericRevaluationRequestValidationError(
                        RevaluationRequestValidationType.CheckDisassembled, CreateValidationArgs(document, element)));
                    args.AddError(new InvalidRequestIsgItemValidationError(document, element, _isgRequestCache));
                    args.AddError(new InvalidActRevaluationItemKizValidationError(document, element));

                    // In auto-create mode the base request check runs with its extra flag set to
                    // true, whatever the licence. Otherwise it runs only when the Kiz module is
                    // licensed and is skipped entirely without that licence.
                    if (_autoCreate)
                        args.AddError(new InvalidBaseRevaluationRequestValidationError(document, element, true));
                    else if (LicenseChecker.TryModuleLicensed(LicensedModules.Kiz))
                        args.AddError(new InvalidBaseRevaluationRequestValidationError(document, element));
                    break;
            }

            // Runs after the switch, using the state that Validate maintains in
            // _supplierDataCheckValidationState.
            if (_supplierDataValidator != null)
            {
                _supplierDataValidator.Validate(
                    new RevaluationSupplierDataCheckEnvironment(document),
                    new RevaluationSupplierDataCheckItem(element),
                    args,
                    _supplierDataCheckValidationState);
            }
        }

        /// <summary>
        /// Looks up the regular revaluation request only when REQUEST_TYPE is null or empty. For
        /// "ISG" or any other type the request passed on is null. The item is null for
        /// document-level checks, as in Validate.
        /// </summary>
        public RevaluationRequestValidationArgs CreateValidationArgs(
            ACT_REVALUATION2 obj,
            ACT_REVALUATION2_ITEM item)
        {
            IndexedRevaluationRequest request = string.IsNullOrEmpty(obj.REQUEST_TYPE) ? _requestCache.Get(obj.ID_REVALUATION_REQUEST)
                : null;

            return new RevaluationRequestValidationArgs(request, obj, item);
        }

        public bool Validate(ACT_REVALUATION2 obj)
        {
            try
            {
                // Set before any check is built, so supplier checks triggered during this call see
                // NotPassed.
                _supplierDataCheckValidationState = SupplierDataCheckLogic.SupplierDataCheckValidationState.NotPassed;

                // Document-level results go into args, and item summary results go into the
                // separate argsRow, so each list can be reported on its own.
                ValidationArgs args = new ValidationArgs(obj);
                args.AddError(new InvalidStoreValidationError(obj));
                args.AddError(new InvalidStoreToValidationError(obj));
                args.AddError(new InvalidStoreContractorGardeliaValidationError(obj));
                args.AddError(new GenericRevaluationRequestValidationError(
                    RevaluationRequestValidationType.CheckRecipient, CreateValidationArgs(obj, null)));

                //Проверяем что хоть одна позиция заполнена
                args.AddError(new InvalidItemsValidationError(obj));
                args.AddError(new IsgRequestNotFoundValidationError(obj, _isgRequestCache));
                args.AddError(new InvalidIsgRequestContractorValidationError(obj, _isgRequestCache));
                args.AddError(new AlreadyProcessedIsgRequestValidationError(obj));

                ValidationArgs argsRow = new ValidationArgs(obj);
                // Fills argsRow with a summary over all document items.
                ValidationUtils.GetValidationItemSummaryWarnings(argsRow, obj.Items);

                if (_supplierDataValidator != null)
                {
                    // Only the Contractor type of supplier check runs at document level, and its
                    // results are added to args.
                    _supplierDataValidator.ValidateEnvironment(
                        new RevaluationSupplierDataCheckEnvironment(obj),
                        args,
                        TypeSupplierDataCheck.Contractor);
                }

                // In auto-create mode there is no user to ask, so every error message of each list
                // is logged. The result is true only when both Errors arrays are empty, and
                // warnings are not consulted.
                if (_autoCreate)
                {
                    if (args.Errors.Length > 0)
                    {
                        // Ошибка на акте с контролем полей переоценки
                        Logger.Error("Произошли ошибки документа в процессе отработки акта переоценки " +
                            "MNEMOCODE = {0} ID_ACT_REVALUATION2_GLOBAL = {1}", obj.MNEMOCODE, obj.ID_ACT_REVALUATION2_GLOBAL);
                        foreach (IValidationError str in args.Errors)
                        {
                            Logger.Error(str.Message);
                        }
                    }

                    if (argsRow.Errors.Length > 0)
                    {
                        // Ошибка на акте с контролем товаров
                        Logger.Error("Произошли ошибки позиций документа в процессе отработки акта переоценки " +
                            "MNEMOCODE = {0} ID_ACT_REVALUATION2_GLOBAL = {1}", obj.MNEMOCODE, obj.ID_ACT_REVALUATION2_GLOBAL);
                        foreach (IValidationError str in argsRow.Errors)
                        {
                            Logger.Error(str.Message);
                        }
                    }

                    return (args.Errors.Length == 0) && (argsRow.Errors.Length == 0);
                }
                else
                {
                    // Interactive mode leaves the decision to ContinueWithWarningsAndBreakOnErrors
                    // over both argument sets.
                    return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] { args, argsRow });
                }
            }
            finally
            {
                // Runs even when a check throws, so later item validations see Passed.
                _supplierDataCheckValidationState = SupplierDataCheckLogic.SupplierDataCheckValidationState.Passed;
            }
        }

        /// <summary>
        /// Проводит документ, связанный с элементом данных.
        /// Элемент данных может являться результатом выполнения какой-либо операции на сервере. Например - проведение на сервере.
        /// В данном случае проведение - изменение объекта, а не обновление элемента данных. Поэтому основной объект необходимо проводить,
        /// а затем загружать.
        /// </summary>
        /// <param name="item">Элемент данных, объект которого необходимо провести.</param>
        /// <remarks>Проверку блокировки элемента данных не нужно выполнять в методах, переопределяющих операции.</remarks>
        public void Proc(DataRowItem item)
        {
            // The worker runs inside LockableObjectOperation. The grid is refreshed only in
            // interactive mode.
            LockableObjectOperation(ValidateAndProc, item);
            if (!_autoCreate)
            {
                RefreshGrid(item);
            }
        }

        private void ValidateAndProc(DataRowItem item)
        {
            // Loading in EDIT mode also rebuilds the supplier validator before Validate uses it.
            // The reserve feature is then completed, read-only when the document cannot be
            // modified.
            ACT_REVALUATION2 obj = (ACT_REVALUATION2)Load(item, EEditMode.EDIT);
            _reserve.LoadComplete(obj, !CanModifyObject(obj), EEditMode.EDIT);

            // On failed validation nothing is processed. In auto-create mode the failure is traced
            // with the act and request ids.
            if (!Validate(obj))
            {
                if (_autoCreate)
                {
                    Logger.Trace(string.Format("Не пройдена валидация перед отработкой для акт переоценки " +
                    "ID_ACT_REVALUATION2_GLOBAL = {0} для заявки на  переоценку ID_REVALUATION_REQUEST = {1}", 
                    obj.ID_ACT_REVALUATION2_GLOBAL, obj.ID_REVALUATION_REQUEST));
                }

                return;
            }
            if (_autoCreate)
            {
                Logger.Trace(string.Format("Пройдена валидация перед отработкой для акт переоценки " +
                    "ID_ACT_REVALUATION2_GLOBAL = {0} для заявки на  переоценку ID_REVALUATION_REQUEST = {1}",
                    obj.ID_ACT_REVALUATION2_GLOBAL, obj.ID_REVALUATION_REQUEST));
            }


            // Processing is given the grid item rather than the loaded object, so the business
            // logic identifies the document from the item.
            _bl.Proc(item);

            if (_autoCreate)
            {
                Logger.Trace(string.Format("Выполнена отработка акта переоценки ID_ACT_REVALUATION2_GLOBAL = {0}" +
                    " для заявки на  переоценку ID_REVALUATION_REQUEST = {1}",
                    obj.ID_ACT_REVALUATION2_GLOBAL, obj.ID_REVALUATION_REQUEST));
            }

            // The reserve is cleared only after processing succeeds; a failed validation returns
            // earlier and leaves it untouched.
            new DocumentReserve().ClearCurrentReserve(obj.ID_ACT_REVALUATION2_GLOBAL);
        }

        /// <summary>
        /// Получает объект, связанный с элементом данных.
        /// </summary>
        public ACT_REVALUATION2 LoadAndValidateAct(DataRowItem item)
        {
            // Returns null when Load does; otherwise the reserve feature is completed the same way
            // as in ValidateAndProc.
            ACT_REVALUATION2 obj = (ACT_REVALUATION2)Load(item, EEditMode.EDIT);
            if (obj != null)
            {
                _reserve.LoadComplete(obj, !CanModifyObject(obj), EEditMode.EDIT);
                ValidationArgs argsRow = new ValidationArgs(obj);
                // Item summary results are collected into a local argument set.
                ValidationUtils.GetValidationItemSummaryWarnings(argsRow, obj.Items);
            }
            return obj;
        }

        /// <summary>
        /// Отменяет проведение объекта, связанного с элементом данных.
        /// </summary>
        /// <param name="item">Элемент данных, объект которого необходимо отменить проведение.</param>
        /// <remarks>Проверку блокировки элемента данных не нужно выполнять в методах, переопределяющих операции.</remarks>
        public void UnProc(DataRowItem item)
        {
            // The worker runs under the object lock, and the grid refreshes afterwards in both
            // modes.
            LockableObjectOperation(UnProcAndActualReserve, item);
            RefreshGrid(item);
        }

        private void UnProcAndActualReserve(DataRowItem item)
        {
            // Unprocessing happens first, and the document is reloaded afterwards. CanModifyObject
            // therefore sees the state after unprocessing, and the reserve is brought up to date
            // only for a modifiable document.
            _bl.UnProc(item);
            ACT_REVALUATION2 editObject = (ACT_REVALUATION2)Load(item, EEditMode.EDIT);
            if (CanModifyObject(editObject))
            {
                new DocumentReserve().ActualCurrentReserve(editObject);
            }
        }

        /// <summary>
        /// Удаляет объект, связанный с элементом данных.
        /// </summary>
        /// <param name="item">Элемент данных, объект которого необходимо удалить.</param>
        /// <remarks>Проверку блокировки элемента данных не нужно выполнять в методах, переопределяющих операции.</remarks>
        public void Delete(DataRowItem item)
        {
            LockableObjectOperation(DeleteAndClearReserve, item);
            RefreshGrid(item);
        }

        private void DeleteAndClearReserve(DataRowItem item)
        {
            // The reserve is cleared by the grid item's Guid after deletion, with no document
            // load.
            _bl.Delete(item);
            new DocumentReserve().ClearCurrentReserve(item.Guid);
        }

        /// <summary>
        /// Восстанавливает объект, связанный с элементом данных.
        /// </summary>
        /// <param name="item">Элемент данных, объект которого необходимо восстановить.</param>
        /// <remarks>Проверку блокировки элемента данных не нужно выполнять в методах, переопределяющих операции.</remarks>
        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(ValidateAndRestore, item);
            RefreshGrid(item);
        }

        private void ValidateAndRestore(DataRowItem item)
        {
            // The document is validated before restoring. ValidateItem is attached here regardless
            // of CanModifyObject, so item checks are available to Validate.
            ACT_REVALUATION2 obj = (ACT_REVALUATION2)Load(item, EEditMode.EDIT);
            obj.ValidateItem = ValidateItem;
            if (!Validate(obj))
            {
                return;
            }

            // Restore runs only after validation passes, and the document is reloaded so the
            // reserve decision uses its restored state.
            _bl.Restore(item);
            obj = (ACT_REVALUATION2)Load(item, EEditMode.EDIT);

            if (CanModifyObject(obj))
            {
                new DocumentReserve().ActualCurrentReserve(obj);
            }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            ACT_REVALUATION2 obj = (ACT_REVALUATION2)editObject;
            // Editable only when DOCUMENT_STATE is exactly "SAVE" and OPT_PRICE is false. A saved
            // document with OPT_PRICE set, or any document in another state, counts as read-only.
            return obj.DOCUMENT_STATE == "SAVE" && !obj.OPT_PRICE;
        }

        public List<ACT_REVALUATION2_ITEM> LoadItemsWithDifferentPrice(long idStore, long[] filterGoods)
        {
            List<ACT_REVALUATION2_ITEM> goods = _bl.LoadGoodsWithDifferentPrice(idStore, filterGoods);
            // Orders items by GOODS, then by ID_GOODS, then by LOT_INVOICE_DATE newest first,
            // because y is compared with x. For example, two lots of the same goods dated the 1st
            // and the 5th come out with the 5th first.
            goods.Sort((x, y) =>
            {
                int result = x.GOODS.CompareTo(y.GOODS);
                if (result != 0)
                    return result;

                result = x.ID_GOODS.CompareTo(y.ID_GOODS);
                if (result != 0)
                    return result;

                return y.LOT_INVOICE_DATE.CompareTo(x.LOT_INVOICE_DATE);
            });
            return goods;
        }

        /// <summary>
        /// Возвращает список товаров и лотов по заявке на переоценку
        /// </summary>
        /// <param name="idRevaluationRequest">идентификатор заявки на переоценку</param>
        /// <param name="idStore">идентификатор магазина</param>
        /// <param name="requestType">тип заявки на переоценку ISG или NULL</param>
        /// <returns></returns>
        public List<ACT_REVALUATION2_ITEM> GetItemsByRequest(int idRevaluationRequest, long idStore, string requestType)
        {
            // если заявка на переоценку или магазин не заполнены, то возвращаем NULL
            if (idStore == 0)
            {
                // A zero store id returns null before the request id is even looked at.
                return null;
            }

            // если заявка на переоценку или магазин не заполнены, то возвращаем NULL
            if (idRevaluationRequest == 0)
            {
                return null;
            }

            // An empty type selects regular request remains and the exact string "ISG" selects ISG
            // remains. Any other value falls through to null.
            if (string.IsNullOrEmpty(requestType))
            {
                return _bl.GetRemainsByRevaluationRequest(idRevaluationRequest, idStore);
            }
            if (requestType == "ISG")
            {
                return _bl.GetRemainsByRevaluationIsgRequest(idRevaluationRequest, idStore);
            }

            return null;
        }


        public long GetIsgPricingModelFromStore(long idStore)
        {
            // Parameterised query that returns the store's ISG pricing model, or its regular
            // pricing model when the ISG one is NULL.
            return Utils.GetLong(CustomDataService.ExecText("select ISNULL(ID_PRICING_MODEL_ISG, ID_PRICING_PRICING_MODEL) " +
                                "from store where id_store = @id_store",
                                CustomDataService.CreateNullableSqlParameter("@id_store", System.Data.SqlDbType.BigInt, idStore)).AsScalar());

        }

        /// <summary>
        /// Контроль склада из напоминания.
        /// </summary>
        internal class StoreReminderFeatureRevaluation : StoreReminderFeature
        {
            /// <summary>
            /// Получает значение поля склада.
            /// </summary>
            /// <param name="editObject">Объект.</param>
            /// <returns>Значение.</returns>
            protected override long GetStore(object editObject, int storeTypeCheckMode)
            {
                // Reads the document's store id and ignores storeTypeCheckMode.
                return ((ACT_REVALUATION2)editObject).ID_STORE;
            }

            /// <summary>
            /// Устанавливает значение поля склада.
            /// </summary>
            /// <param name="editObject">Объект.</param>
            /// <param name="idStore">Значение.</param>
            protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
            {
                ((ACT_REVALUATION2)editObject).ID_STORE = idStore;
                ((ACT_REVALUATION2)editObject).ID_PRICING_PRICING_MODEL = CachedPricing.GetModelIdByStoreId(idStore);
            }

            /// <summary>
            /// ИД типа документа
            /// </summary>
            protected override int DocumentTypeId
            {
                get { return 13; }
            }

            /// <summary>
            /// Получает мнемокод типа документа ( Контроль склада).
            /// </summary>
            protected override string Mnemocode
            {
                // Mnemocode used by the store reminder feature; it differs from LockResourceCode.
                get { return "ACT_REVALUATION"; }
            }
        }
    }
}
