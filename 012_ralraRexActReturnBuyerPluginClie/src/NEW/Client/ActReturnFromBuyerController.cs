/*
 * Drives the editor and grid operations for a return-from-buyer act. Load fetches the document
 * through the business-logic object, refreshes retail prices of lot-backed items and attaches
 * ValidateItem as the per-item validator. Proc, UnProc, Delete and Restore each run inside
 * LockableObjectOperation and then refresh the grid. Proc and UnProc reload the document, validate
 * it, call the business logic and then recalculate lot movement prices. ValidateObject gathers
 * document rules, supplier data checks and contract checks. The external-store flag is cached in
 * static fields shared by all instances, while the open-session flag and the contract cache belong
 * to one controller.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Validation;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.Compilation;
using ralraRex.StockRobot;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.Pricing.Server;
using System;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    public class ActReturnFromBuyerController : BaseObjectController
    {
        /// <summary>
        /// Ties the store reminder to this document: it reads and writes ID_STORE on the edited
        /// act.
        /// </summary>
        internal class StoreReminderFeatureReturnFromBuyer : StoreReminderFeature
        {
            protected override int DocumentTypeId
            {
                get { return 12; }
            }

            protected override string Mnemocode
            {
                get { return "ACT_RETURN_BUYER"; }
            }

            protected override long GetStore(object editObject, int storeTypeCheckMode)
            {
                return ((ACT_RETURN_FROM_BUYER) editObject).ID_STORE;
            }

            /// <summary>
            /// Assigning a store also replaces the pricing model id with the one CachedPricing maps
            /// to that store, so the two stay in step.
            /// </summary>
            protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
            {
                ((ACT_RETURN_FROM_BUYER) editObject).ID_STORE = idStore;
                ((ACT_RETURN_FROM_BUYER) editObject).ID_PRICING_PRICING_MODEL =
                    CachedPricing.GetModelIdByStoreId(idStore);
            }
        }

        /// <summary>
        /// Memo of contracts with their goods, keyed by global id and owned by one controller. An
        /// entry is loaded on first request and is never evicted or reloaded, so later changes to
        /// that contract are not seen by this instance.
        /// </summary>
        internal class ContractsCache
        {
            private readonly Dictionary<Guid, CONTRACTS_WITH_GOODS> _dict;

            public ContractsCache()
            {
                _dict = new Dictionary<Guid, CONTRACTS_WITH_GOODS>();
            }

            public CONTRACTS_WITH_GOODS Get(Guid idGlobal)
            {
                // An empty id means the act has no contract, so no query is made and null is
                // passed on to the contract checks.
                if (idGlobal == Guid.Empty) return null;
                if (!_dict.ContainsKey(idGlobal))
                {
                    _dict.Add(idGlobal, new CONTRACTS_BL().LoadWithGoods(idGlobal));
                }

                return _dict[idGlobal];
            }
        }

        /// <summary>
        /// These statics are shared by every controller instance. Together they record which act
        /// object and which store id the cached external-store flag was loaded for.
        /// </summary>
        private static ACT_RETURN_FROM_BUYER _obj;
        private static bool? _clientIsExternalStore;
        private static long _storeId;
        private readonly GoodsDefectDetector _goodsDefectDetector = new GoodsDefectDetector();
        /// <summary>
        /// Read once from a system option in the constructor, so a changed option takes effect only
        /// in a new controller.
        /// </summary>
        private readonly bool _checkBaseDocNotNull;
        private readonly ACT_RETURN_FROM_BUYER_BL _bl;
        private readonly ContractsCache _cache;
        private readonly RegisterPriceCache _registerPriceCache;
        private readonly ISupplierDataValidator _supplierDataValidator;
        /// <summary>
        /// Cached per document after the first query, so a session opened later for the same
        /// document is not seen by this instance.
        /// </summary>
        private bool? _documentHasOpenSession;
        /// <summary>
        /// The global id of the act whose session state is held in _documentHasOpenSession.
        /// </summary>
        private Guid _documentHasOpenSessionId;
        /// <summary>
        /// Read once at construction. When the store is not external, it decides whether the KIZ
        /// check in ValidateItem is an error or, outside processing, only a warning.
        /// </summary>
        public readonly bool KizWithoutScanSysOption;

        /// <summary>
        /// Each grid action builds a new controller, so every action repeats this setup: loading
        /// the supplier checks and pricing parameter types and building the supplier data
        /// validator.
        /// </summary>
        public ActReturnFromBuyerController(IGridController gridController) : base(gridController)
        {
            _bl = new ACT_RETURN_FROM_BUYER_BL();
            AddFeature(new OptimisticLockDocumentFeature());
            AddFeature(new StoreReminderFeatureReturnFromBuyer());
            _checkBaseDocNotNull =
                Utils.GetBool(
                    SysOption.GetValue("GARDELIA_ACT_RETURN_FROM_BUYER_BASE_DOC_NOT_NULL"));
            _cache = new ContractsCache();
            _registerPriceCache = new RegisterPriceCache();
            var checks = new SupplierDataChecks_BL().LoadSupplierChecks();
            var parameterTypes = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
            var settingsExpressionFactory =
                new SettingsExpressionFactory(parameterTypes, new CachedHierarchicalTableProvider());
            _supplierDataValidator =
                SupplierDataCheckController.CreateValidator(settingsExpressionFactory, checks, new EntityCache());
            KizWithoutScanSysOption = _bl.GetKizActReturnBuyerWithoutScanSysOption();
        }

        public bool CheckBaseDocNotNull
        {
            get { return _checkBaseDocNotNull; }
        }

        public override BaseForm EditForm
        {
            get { return new ActReturnFromBuyerForm(); }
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
            get { return "ACT_R2B"; }
        }

        /// <summary>
        /// Only one act id is cached, so the robot is queried again whenever the act changes. For
        /// example, checking act A, then B, then A again makes three queries, while repeated calls
        /// for A alone make one. The first two arguments are passed as empty guids.
        /// </summary>
        private bool DocumentHasOpenSession(ACT_RETURN_FROM_BUYER obj)
        {
            if (_documentHasOpenSession == null || _documentHasOpenSessionId != obj.ID_ACT_RETURN_FROM_BUYER_GLOBAL)
            {
                _documentHasOpenSession = RobotManager.Instance.DocumentHasOpenSession(Guid.Empty, Guid.Empty,
                    obj.ID_ACT_RETURN_FROM_BUYER_GLOBAL);
                _documentHasOpenSessionId = obj.ID_ACT_RETURN_FROM_BUYER_GLOBAL;
            }
            return _documentHasOpenSession.Value;
        }

        /// <summary>
        /// The price date is RegisterPriceCache.Coalesce of the item's incoming bill date, the
        /// item's incoming date and the act's date, in that order. ValidateItem builds the same
        /// date for the REGISTER_PRICE check.
        /// </summary>
        public decimal GetRegisterPrice(ACT_RETURN_FROM_BUYER_ITEM item, ACT_RETURN_FROM_BUYER obj)
        {
            return
                _registerPriceCache.GetDefaultPrice(
                    RegisterPriceCache.Coalesce(item.INCOMING_BILL_DATE, item.INCOMING_DATE, obj.DOC_DATE),
                    item.ID_GOODS);
        }

        /// <summary>
        /// An act can be edited only in state "SAVE" with no open robot session. The session part
        /// may query the robot, as DocumentHasOpenSession describes.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var act = (ACT_RETURN_FROM_BUYER) editObject;
            return act.DOC_STATE == "SAVE" && !DocumentHasOpenSession(act);
        }

        /// <summary>
        /// Create mode or a null row loads with Guid.Empty, which yields a new act. Edit or Copy
        /// with an empty guid returns null, and ValidateAndProc and ValidateAndUnproc then do
        /// nothing. The second argument to _bl.Load is true only for Copy.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            Guid idActReturnBuyerGlobal = editMode == EEditMode.Create || dataRowItem == null
                                              ? Guid.Empty
                                              : dataRowItem.Guid;
            if (editMode != EEditMode.Create && idActReturnBuyerGlobal == Guid.Empty) return null;

            var obj = _bl.Load(idActReturnBuyerGlobal, editMode == EEditMode.Copy);
            // Each item with a lot gets its retail price recalculated against the base document
            // before the editor sees it.
            foreach (ACT_RETURN_FROM_BUYER_ITEM item in obj.Items) RefreshItemPrice(item, obj.ID_DOCUMENT_BASE_GLOBAL);

            // The editor validator passes isProc false, so with KizWithoutScanSysOption on, the
            // KIZ check is only a warning while editing. ValidateAndProc swaps in a handler that
            // passes true.
            obj.ValidateItem = (sender, e) => ValidateItem(sender, e, false);

            return obj;
        }

        /// <summary>
        /// Builds an XML document under an "XML" root and lets the caller's delegate append one
        /// node per row. The business logic then turns that XML into items.
        /// </summary>
        public List<ACT_RETURN_FROM_BUYER_ITEM> LoadItems(AddNodeDelegate addNode, List<DataRowItem> rows)
        {
            var xmlDoc = new XmlDocument();
            XmlNode mainNode = Utils.AddNode(xmlDoc, "XML");
            foreach (DataRowItem item in rows)
            {
                addNode(item, mainNode);
            }

            return _bl.LoadItems(xmlDoc);
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((ACT_RETURN_FROM_BUYER) item);
        }

        public IEnumerable<string> SuggestGtd(string key, long idGoods)
        {
            return _bl.SuggestGtd(key, idGoods);
        }

        /// <summary>
        /// Errors and warnings are gathered into separate arguments: item-summary warnings go to
        /// warningsArgs, everything else to result. ContinueWithWarningsAndBreakOnErrors then
        /// decides the outcome. The contract check receives null when the act has no contract id.
        /// </summary>
        public bool ValidateObject(ACT_RETURN_FROM_BUYER obj)
        {
            var result = new ValidationArgs(obj);
            result.AddError(new InvalidStoreCheckValidationError(obj));
            result.AddError(new InvalidItemsValidationError(obj));
            result.AddError(new InvalidBuyerValidationError(obj));
            result.AddError(new InvalidBaseDocValidationError(_checkBaseDocNotNull, obj));
            result.AddError(new ServiceWithoutBaseDocumentValidationError(obj));
            result.AddError(new AmbiguousStoreValidationError(obj));
            result.AddError(new InvalidIncomingBillDateValidationError(obj));

            _supplierDataValidator.ValidateEnvironment(new ActReturnBuyerSupplierDataCheckEnvironment(obj), result,
                TypeSupplierDataCheck.Buyer);

            ContractsController.CheckDocContracts(obj, _cache.Get(obj.ID_CONTRACTS_GLOBAL), result);
            var warningsArgs = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(warningsArgs, obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(result, warningsArgs);
        }

        /// <summary>
        /// Unprocessing checks only the unprocess rule, plus the same item-summary warnings as
        /// ValidateObject.
        /// </summary>
        public bool ValidateUnprocObject(ACT_RETURN_FROM_BUYER obj)
        {
            var result = new ValidationArgs(obj);
            var warningsArgs = new ValidationArgs(obj);

            result.AddError(new UnprocessValidationError(obj));
            ValidationUtils.GetValidationItemSummaryWarnings(warningsArgs, obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(result, warningsArgs);
        }

        protected static bool Get_Client_IS_EXTERNAL_STORE(ACT_RETURN_FROM_BUYER obj)
        {
            // Reloads when no flag is cached, a different document object is passed or its store
            // changed; comparison is by reference.
            if (_clientIsExternalStore == null || !ReferenceEquals(_obj, obj) || _storeId != obj.ID_STORE)
            {
                var idStore = obj.ID_STORE;
                // With no store selected the cached flag is cleared and false is returned.
                if (idStore != 0)
                {
                    // The loaded object is cast to STORE, and its IS_EXTERNAL_STORE becomes the
                    // cached flag for this act and store.
                    var curStore = (STORE) new STORE_BL().Load(idStore);
                    _clientIsExternalStore = curStore.IS_EXTERNAL_STORE;
                    _obj = obj;
                    _storeId = idStore;
                }
                else
                {
                    _clientIsExternalStore = null;
                }
            }

            return _clientIsExternalStore ?? false;
        }

        /// <summary>
        /// Returns at once when the act cannot be modified, or when it is lockable but not locked.
        /// Item-level validation checks the edited field. Document-level validation checks
        /// supplier, KIZ, balance and contract rules. At every level, the contract checks for the
        /// document and for the item, plus the supplier data check, then run into e.
        /// </summary>
        public void ValidateItem(object sender, ValidationArgs e, bool isProc)
        {
            var obj = (ACT_RETURN_FROM_BUYER) sender;
            if (!CanModifyObject(obj)) return;
            // Lockable is always true here, so validation is skipped whenever this controller
            // holds no lock.
            if (Lockable && lockState == LockState.Unlocked) return;

            var aitem = (ACT_RETURN_FROM_BUYER_ITEM) e.Item;
            var contract = obj.GetContractsDoc(aitem);

            // Contract errors for the item are collected against the item's contracts part, scoped
            // to the edited field at item level, and are copied into e further down.
            var result = (e.Level == ValidationLevel.Item)
                             ? new ValidationArgs(aitem.actReturnFromBuyerItemContracts, e.FieldName)
                             : new ValidationArgs(aitem.actReturnFromBuyerItemContracts);

            switch (e.Level)
            {
                case ValidationLevel.Item:
                    if (e.FieldName == "QUANTITY")
                    {
                        e.AddError(new InvalidQuantityValidationError(aitem));
                        e.AddError(new InvalidMaxQuantityValidationError(aitem));
                        e.AddError(new InvalidWeightQuantityValidationError(aitem.QUANTITY, aitem.IS_WEIGHT));
                    }

                    if (e.FieldName == "LOT_NAME")
                    {
                        e.AddError(new InvalidLotDocDateValidationError(obj.DOC_DATE, aitem.LOT_DOC_DATE));
                    }

                    // The register price is validated only for items not tied to a lot, using the
                    // same fallback date as GetRegisterPrice.
                    if (e.FieldName == "REGISTER_PRICE" && aitem.ID_LOT_GLOBAL == Guid.Empty)
                    {
                        RegisterPriceCheck.AddErrors(e, _registerPriceCache,
                            RegisterPriceCache.Coalesce(aitem.INCOMING_BILL_DATE, aitem.INCOMING_DATE, obj.DOC_DATE),
                            aitem.ID_GOODS, aitem.REGISTER_PRICE);
                    }

                    break;
                case ValidationLevel.Document:
                    e.AddError(new InvalidSupplierValidationError(aitem));
                    e.AddError(new KizzedDisassembledValidationError(aitem));
                    e.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.Act_Return_Buyer,
                                                                    obj.Items, aitem));
                    // Items of an external store skip the KIZ check. Otherwise, with the option
                    // off, the check is always an error. With the option on, it is an error only
                    // during processing (isProc) and a warning while editing.
                    if (!Get_Client_IS_EXTERNAL_STORE(obj))
                        {
                            if (KizWithoutScanSysOption)
                            {
                                if (isProc)
                                {
                                    e.AddError(new InvalidActReturnFromBuyerItemKizValidationError(obj, aitem));
                                }
                                else
                                {
                                    e.AddError(
                                        new InvalidActReturnFromBuyerItemKizValidationWarning(obj, aitem));
                                }
                            }
                            else
                            {
                                e.AddError(new InvalidActReturnFromBuyerItemKizValidationError(obj, aitem));
                            }                            
                        }


                    // For items without a lot, contract checks are memoised on the contract: the
                    // first pass clears and refills contract.Errors and resets ValidationNeeded.
                    // Later passes replay the stored errors into result without checking again,
                    // until ValidationNeeded is set once more.
                    if (aitem.ID_LOT_GLOBAL == Guid.Empty)
                    {
                        if (contract.ValidationNeeded)
                        {
                            contract.Errors.Clear();
                            contract.ValidationNeeded = false;
                            ContractsController.CheckDocContracts(contract, contract.Contract, result);
                            foreach (IValidationError error in result.Errors)
                            {
                                contract.Errors.Add(error);
                            }
                        }
                        else
                        {
                            foreach (IValidationError error in contract.Errors)
                            {
                                result.AddError(error);
                            }
                        }
                    }

                    break;
            }

            // The act's contract from the cache is checked straight into e. The item's own
            // contract is checked into result, and result's errors, including any replayed above,
            // are then copied into e.
            ContractsController.IsValidDocItem(obj, _cache.Get(obj.ID_CONTRACTS_GLOBAL), e);
            ContractsController.IsValidDocItem(contract, contract.Contract, result);

            foreach (IValidationError err in result.Errors)
                e.AddError(err);

            // Supplier data rules run for this item in the Edit validation state.
            _supplierDataValidator.Validate(new ActReturnBuyerSupplierDataCheckEnvironment(obj),
                new ActReturnBuyerDataCheckItem(aitem), e, SupplierDataCheckLogic.SupplierDataCheckValidationState.Edit);
        }

        /// <summary>
        /// UnProc, Delete, Restore and Proc all share this shape: the operation runs under the
        /// object lock and then the grid is refreshed for the row.
        /// </summary>
        public void UnProc(DataRowItem item)
        {
            LockableObjectOperation(ValidateAndUnproc, item);
            RefreshGrid(item);
        }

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

        public void Proc(DataRowItem item)
        {
            LockableObjectOperation(ValidateAndProc, item);
            RefreshGrid(item);
        }

        /// <summary>
        /// The act is reloaded in Edit mode, so unprocessing works on stored data rather than an
        /// open editor's copy. A failed load or failed validation stops before any change, and lot
        /// movement prices are recalculated only after a successful UnProc call.
        /// </summary>
        private void ValidateAndUnproc(DataRowItem dataRowItem)
        {
            var obj = (ACT_RETURN_FROM_BUYER) Load(dataRowItem, EEditMode.Edit);
            if (obj == null) return;
            if (!ValidateUnprocObject(obj)) return;
            _bl.UnProc(ToDataRowItem(obj));
            RefreshLotMovementPrice(obj);
        }

        /// <summary>
        /// The validator is replaced with one passing isProc true before ValidateObject runs, so
        /// the KIZ check counts as an error during processing. The act is processed on behalf of
        /// the current user, and lot movement prices are recalculated afterwards.
        /// </summary>
        private void ValidateAndProc(DataRowItem dataRowItem)
        {
            var obj = (ACT_RETURN_FROM_BUYER) Load(dataRowItem, EEditMode.Edit);
            if (obj == null) return;
            obj.ValidateItem = (sender, e) => ValidateItem(sender, e, true);
            if (!ValidateObject(obj)) return;
            _bl.Proc(obj.ID_ACT_RETURN_FROM_BUYER_GLOBAL, SecurityContextEx.USER_GUID);
            RefreshLotMovementPrice(obj);
        }

        private void RefreshLotMovementPrice(ACT_RETURN_FROM_BUYER act)
        {
            _bl.RefreshLotMovementPrice(act.ID_ACT_RETURN_FROM_BUYER_GLOBAL);
        }

        /// <summary>
        /// Runs only when the label-printing module is licensed. It loads the stored act, not as a
        /// copy, and checks its items for defects, passing true.
        /// </summary>
        public void DetectDefect(DataRowItem item)
        {
            if (LicenseChecker.TryModuleLicensed(LicensedModules.LabelPrinting))
            {
                var actReturnFromBuyer = _bl.Load(item.Guid, false);
                _goodsDefectDetector.CheckDefectWithInform(actReturnFromBuyer.Items, true);
            }
        }

        /// <summary>
        /// Items without a lot or without goods keep their current retail price. Otherwise the
        /// price is taken from the lot and the base document.
        /// </summary>
        public void RefreshItemPrice(ACT_RETURN_FROM_BUYER_ITEM item, Guid idDocumentBaseGlobal)
        {
            if (item.ID_LOT_GLOBAL == Guid.Empty) return;
            if (item.ID_GOODS == 0) return;
            item.RETAIL_PRICE_VAT = _bl.GetItemPrice(item.ID_LOT_GLOBAL, idDocumentBaseGlobal);
        }
    }
}
