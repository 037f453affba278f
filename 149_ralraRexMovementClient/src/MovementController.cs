/*
 * Drives movement documents between stores on the client side: loading, validating, saving,
 * deleting, restoring, processing and unprocessing them. Each of these document operations runs
 * inside LockableObjectOperation, updates or clears the document's reserve through
 * DocumentReserve, and refreshes the grid. Init loads pricing condition parameters and supplier
 * checks, builds a supplier data validator, reads system options and registers the controller's
 * features. Loaded documents that may be edited get a ValidateItem callback, which combines field
 * and row checks with supplier, contract, request and gos contract checks. Validate sets
 * _hasWarnings, and Save reads it to choose the document state, so Validate must run before Save.
 * Proc runs ValidateAndProc under the lock, and ValidateAndProc hands its results back through
 * fields so a revaluation act can be created afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.Client.Core;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.Client.Core.TCD;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.Validation;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Client.Forms;
using ralraRex.Movement.Client.Validation;
using ralraRex.Movement.Server;
using ralraRex.ActRevaluation2.Server;
using ralraRex.ActRevaluation2.Client;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.ExternalStore;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Request.Client;
using ralraRex.Request.BusinessObjects;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using SupplierDataCheckLogic = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Presentations;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Client.StockRobotSetting;
using ralraRex.Movement.Server.RobotBl;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Server.Core.LgotaMovings;
using ralraRex.Hosts;
using ClientConfig = ralraRex.Client.Core.OptionsEx.ClientConfig;
using LinkedBarcode = ralraRex.Movement.BusinessObjects.LinkedBarcode;

namespace ralraRex.Movement.Client
{
    /// <summary>
    /// Holds per-instance caches that repeated validations of the same document reuse: a single
    /// contract, gos contracts by ID, requests, and manufacturing date info by item ID.
    /// </summary>
    public class MovementController : BaseObjectController
    {
        private MOVEMENT_BL _bl;
        private IList<SupplierCheckProjection> _checkProjections;
        private IList<PRICING_CONDITION_PARAM> _conditionParams;
        /// <summary>
        /// Keyed by ID_MOVEMENT_ITEM_GLOBAL. AddUnKizMovementItem fills it, and it is applied to
        /// items each time Load or LoadSimple reads a document.
        /// </summary>
        private Dictionary<Guid, GoodsManufacturingDateInfo> _goodsManufacturingDateInfoForUnKizItems;
        private GosContractCache _gosContractCache;
        private GosContractDocValidator _gosContractDocValidator;
        /// <summary>
        /// Written only by Validate and read by Save, so its value comes from the most recent
        /// Validate call on this controller, whichever document that call checked.
        /// </summary>
        private bool _hasWarnings;
        private LgotaRecipeServiceSettings _lgotaRecipeServiceSettings;
        /// <summary>
        /// Parsed from an XML system option in Init and passed to the pretension check for
        /// destination store types.
        /// </summary>
        private DataRowItem[] _movementPretensionImportantDestStoreTypes;
        private RequestObjectControllerCache _requestCache;
        private ISupplierDataValidator _supplierDataValidator;
        /// <summary>
        /// Read once in Init. While it is false, CreationControlValidate accepts every contractor
        /// pair.
        /// </summary>
        private bool _enableCreationControl;
        /// <summary>
        /// A single-entry cache used by GetContract. It is replaced whenever a document with a
        /// different contract ID is validated.
        /// </summary>
        private CONTRACTS_WITH_GOODS _contract;
        /// <summary>
        /// These four fields pass results out of ValidateAndProc, which runs inside the lock
        /// callback, back to Proc. Proc resets them before every run.
        /// </summary>
        private long idStoreFrom;
        private long idStoreTo;
        private bool genActRevaluation;
        private Guid? idMovementGlobal;

        private STORE_BL storeBl = new STORE_BL();
        private ACT_REVALUATION2_BL actBl = new ACT_REVALUATION2_BL();
        /// <summary>
        /// Init overwrites these initial dictionaries with the ones passed to it, so a controller
        /// made by Copy shares the same instances as its source.
        /// </summary>
        private Dictionary<string, LinkedBarcode> _linkedBarcodes = new Dictionary<string, LinkedBarcode>();
        private Dictionary<long, LinkedGoods> _linkedGoods = new Dictionary<long, LinkedGoods>();

        private readonly LgotaMovingsValidationFactory _lgotaMovingsValidationFactory = new LgotaMovingsValidationFactory();
        
        /// <summary>
        /// Barcodes are preloaded only when a RobotManager instance exists and reports robots;
        /// otherwise both dictionaries start empty.
        /// </summary>
        public MovementController(IGridController gridController)
            : base(gridController)
        {
            if ((RobotManager.Instance != null) && (RobotManager.Instance.RobotsExists))
                MovementRobotBl.LoadBarcodes(_linkedBarcodes, _linkedGoods);
            Init(_linkedBarcodes, _linkedGoods);
        }

        /// <summary>
        /// Used only by Copy. It reuses the given barcode dictionaries and skips the robot preload.
        /// </summary>
        private MovementController(IGridController gridController, Dictionary<string, LinkedBarcode> linkedBarcodes,
            Dictionary<long, LinkedGoods> linkedGoods)
            : base(gridController)
        {
            Init(linkedBarcodes, linkedGoods);
        }

        #region Features

        /// <summary>
        /// Created in Init; ValidateAndProc calls its LoadComplete before validation.
        /// </summary>
        public DocumentReserveFeature Reserve { get; private set; }

        #endregion

        #region BaseObjectController Members

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override BaseForm EditForm
        {
            get { return new MovementForm(); }
        }

        #endregion

        #region LockableObject Members

        public override string LockResourceCode
        {
            get { return "MOVEMENT"; }
        }

        public override bool Lockable //Редактировать не могут другие пользователи
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Re-reads the system option on every access. A missing option, or any value other than
        /// the exact literal "Да", gives false.
        /// </summary>
        public bool ShowWarnIfBarCodeNotPrinted
        {
            get
            {
                SYS_OPTION sysOption = ClientConfig.GetSysOption("LOT_PRINT_SHOW_WARNING");
                return sysOption != null && sysOption.VALUE == "Да";
            }
        }

        /// <summary>
        /// These are the same instances given to RefreshBarcodeCachFeature and to any copy, so
        /// changes to them are seen everywhere.
        /// </summary>
        public Dictionary<string, LinkedBarcode> LinkedBarcodes
        {
            get { return _linkedBarcodes; }
        }

        public Dictionary<long, LinkedGoods> LinkedGoods
        {
            get { return _linkedGoods; }
        }

        public RefreshBarcodeCachFeature BarcodeCachFeature { get; private set; }

        public bool isGardelia { get; set; }

        /// <summary>
        /// Stores the item's manufacturing date info under its global ID. A second call for the
        /// same ID replaces the earlier entry. The data takes effect only on the next Load or
        /// LoadSimple, and a null item throws.
        /// </summary>
        public void AddUnKizMovementItem(MOVEMENT_ITEM movementItem)
        {
            if (movementItem == null)
            {
                throw new ArgumentNullException("movementItem");
            }

            Guid guid = movementItem.ID_MOVEMENT_ITEM_GLOBAL;
            var dict = _goodsManufacturingDateInfoForUnKizItems;
            GoodsManufacturingDateInfo newInfo = movementItem.GoodsManufacturingDateInfo;

            if (!dict.ContainsKey(guid))
            {
                dict.Add(guid, newInfo);
            }
            else
            {
                dict[guid] = newInfo;
            }
        }

        /// <summary>
        /// True only when the service is installed. An empty store list makes every store count.
        /// For example, with stores {5, 7}, ID 7 gives true and ID 9 gives false, while an
        /// installed service with an empty list gives true for any ID.
        /// </summary>
        public bool IsLgotaStore(long idStore)
        {
            return _lgotaRecipeServiceSettings.IsServiceInstalled &&
                   (_lgotaRecipeServiceSettings.Stores.Count == 0 ||
                   _lgotaRecipeServiceSettings.Stores.Find(x => x.Id == idStore) != null);
        }

        /// <summary>
        /// Allowed only when goods go from a non-lgota store into an lgota store. For example, with
        /// only store 7 listed, a move from 5 to 7 gives true, while moves from 7 to 5 or from 7 to
        /// 7 give false.
        /// </summary>
        public bool CanSelectGosContract(MOVEMENT movement)
        {
            return !IsLgotaStore(movement.ID_STORE_FROM) && IsLgotaStore(movement.ID_STORE_TO);
        }
        
        /// <summary>
        /// Goes through the per-controller cache, so each contract is loaded at most once.
        /// Guid.Empty returns null without loading anything.
        /// </summary>
        public GOS_CONTRACT GetGosContract(Guid idGosContract)
        {
            return _gosContractCache.Get(idGosContract);
        }

        #region Private methods

        /// <summary>
        /// Called by both constructors, so every controller, copies included, reloads the
        /// parameters, supplier checks, options and lgota settings. The pricing parameters and
        /// supplier checks must be loaded before the validator is built from them.
        /// </summary>
        private void Init(Dictionary<string, LinkedBarcode> linkedBarcodes, Dictionary<long, LinkedGoods> linkedGoods)
        {
            _conditionParams = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
            _checkProjections = new SupplierDataChecks_BL().LoadSupplierChecks();

            var checkFactory = new SettingsExpressionFactory(_conditionParams, new CachedHierarchicalTableProvider());
            _supplierDataValidator = SupplierDataCheckController.CreateValidator(
                checkFactory, _checkProjections, new EntityCache());
            _bl = new MOVEMENT_BL();
            _requestCache = new RequestObjectControllerCache();

            _movementPretensionImportantDestStoreTypes =
                SysOptionDataRowItemList
                .FromXml(SysOption.GetValue("GARDELIA_MOVEMENT_PRETENSION_IMPORTANT_4_DEST_STORE_TYPE"))
                .Items.ToArray();

            _enableCreationControl =
                Utils.GetBool(SysOption.GetValue("ENABLE_MOVEMENT_CREATION_CONTROL"));

            // With the public constructor these are the same instances already held; with the
            // private one they are the source controller's dictionaries.
            _linkedBarcodes = linkedBarcodes;
            _linkedGoods = linkedGoods;

            AddFeature(new OptimisticLockDocumentFeature());
            AddFeature(new MovementStoreReminderFeature());

            AddFeature(new NewBarcodeReminderFeature());

            // Must come after the dictionaries are assigned, because the LinkedBarcodes and
            // LinkedGoods properties read those fields.
            BarcodeCachFeature = new RefreshBarcodeCachFeature(LinkedBarcodes, LinkedGoods);
            AddFeature(BarcodeCachFeature);
            Reserve = new DocumentReserveFeature();
            AddFeature(Reserve);

            _lgotaRecipeServiceSettings = GetLgotaRecipeServiceSettings();

            _gosContractDocValidator = new GosContractDocValidator();
            _gosContractCache = new GosContractCache(new GosContractController());

            _goodsManufacturingDateInfoForUnKizItems = new Dictionary<Guid, GoodsManufacturingDateInfo>();
        }

        public void AddMovementFeature(ObjectControllerFeature feature)
        {
            AddFeature(feature);
        }

        /// <summary>
        /// Runs the settings stored procedure and takes the single record from the collection
        /// loader.
        /// </summary>
        private LgotaRecipeServiceSettings GetLgotaRecipeServiceSettings()
        {
            return CustomDataService
                .ExecStoredProc("lgota_recipe_settings_load")
                .AsCustomDataServiceReader<GenericCollectionDataLoader<LgotaRecipeServiceSettings>> ()
                .Single;
        }
        
        /// <summary>
        /// The copy shares the barcode dictionaries, but Init gives it fresh caches, validators and
        /// features.
        /// </summary>
        public MovementController Copy(IGridController gridController)
        {
            return new MovementController(gridController, LinkedBarcodes, LinkedGoods);
        }

        /// <summary>
        /// Items that have no recorded info are left as they are. A null item throws.
        /// </summary>
        private void LoadUnKizStatusAndManufacturingDateInfo(MOVEMENT_ITEM item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            Guid guid = item.ID_MOVEMENT_ITEM_GLOBAL;
            GoodsManufacturingDateInfo info;

            if (_goodsManufacturingDateInfoForUnKizItems.TryGetValue(guid, out info))
            {
                item.SetUnKizAndUpdate(info);
            }
        }

        /// <summary>
        /// Null entries in Items are skipped; a null movement throws.
        /// </summary>
        private void LoadUnKizStatusAndManufacturingDateInfo(MOVEMENT movement)
        {
            if (movement == null)
            {
                throw new ArgumentNullException("movement");
            }

            var items = movement.Items;

            foreach (MOVEMENT_ITEM item in items.Where(item => (item != null)))
            {
                LoadUnKizStatusAndManufacturingDateInfo(item);
            }
        }

        #endregion
        /// <summary>
        /// An ID of 0 returns null. Otherwise the document is loaded, stored manufacturing info is
        /// applied before KIZ status is updated, and the validation callback is attached only if
        /// CanModifyObject allows editing, with processing set to false.
        /// </summary>
        public IBusinessObject LoadSimple(DataRowItem dataRowItem)
        {
            long id = dataRowItem.Id;
            if (id == 0)
                return null;
            MOVEMENT_SKLAD result = _bl.LoadSimple(id);

            LoadUnKizStatusAndManufacturingDateInfo(result);
            result.UpdateKizStatus();

            if (CanModifyObject(result))
            {
                // The request lookup sits inside the lambda body, so it runs each time the
                // callback fires and uses the document's ID_REQUEST at that moment.
                result.ValidateItem = (sender, e) =>
                    ValidateItem(result, _requestCache[result.ID_REQUEST], _supplierDataValidator,
                        SupplierDataCheckLogic.SupplierDataCheckValidationState.Validation, e, false);
            }

            return result;
        }
        
        /// <summary>
        /// Add mode, or a null row, gives ID 0 and loads a new document. Any other mode with ID 0
        /// returns null. Restore mode is passed to the business layer as a flag.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            long id = (editMode == EEditMode.Add || dataRowItem == null ? 0 : dataRowItem.Id);

            if (id == 0 && editMode != EEditMode.Add) return null;

            MOVEMENT movement = _bl.Load(id, editMode == EEditMode.Restore);

            LoadUnKizStatusAndManufacturingDateInfo(movement);
            movement.UpdateKizStatus();

            if (CanModifyObject(movement))
            {
                movement.ValidateItem =
                    (sender, e) =>
                        ValidateItem(movement, _requestCache[movement.ID_REQUEST], _supplierDataValidator,
                            SupplierDataCheckLogic.SupplierDataCheckValidationState.Validation, e, false);
            }

            return movement;
        }

        public void ReserveMovement(MOVEMENT movement)
        {
            var reserve = new DocumentReserve();
            reserve.ActualCurrentReserve(movement);
        }

        public override void Save(IBusinessObject item)
        {
            MOVEMENT movement = (MOVEMENT) item;
            // "SWE" is stored only when the last Validate found item warnings and the receiving
            // store has a stock robot; otherwise the save resets the state to "SAVE". A state of
            // "SWL" set earlier by the caller is kept.
            if (movement.DOCUMENT_STATE != "SWL")
                movement.DOCUMENT_STATE = (_hasWarnings && RobotManager.Instance.IsStockRobot(movement.ID_STORE_TO)
                    ? "SWE"
                    : "SAVE");
                
            // The reserve is recalculated only after _bl.Save returns; if the save throws, the
            // reserve is not touched.
            _bl.Save(movement);

            var reserve = new DocumentReserve();
            reserve.ActualCurrentReserve(movement);
        }

        /// <summary>
        /// Deletion runs under the object lock, and the grid refreshes afterwards.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            LockableObjectOperation(DeleteAndClearReserve, item);
            RefreshGrid(item);
        }

        /// <summary>
        /// Removes the document, clears its reserve by document guid, then drops its barcodes from
        /// the cache feature.
        /// </summary>
        private void DeleteAndClearReserve(DataRowItem item)
        {
            _bl.Delete(item);

            var reserve = new DocumentReserve();
            reserve.ClearCurrentReserve(item.Guid);

            BarcodeCachFeature.RemoveLinkedBarcode(item);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(RestoreAndActualReserve, item);
            RefreshGrid(item);
        }

        /// <summary>
        /// Passed as a delegate to both duplicate-barcode checks. Goods not in LinkedGoods give
        /// false. Goods not yet linked in this document give true if any of their barcodes is
        /// already linked by the document. Goods already linked give true if one of their barcodes
        /// also belongs to other goods that the document links. For example, barcode B shared by
        /// goods 1 and 2, with goods 2 already in the document: checking goods 1 returns true.
        /// </summary>
        private bool IsDuplicateBarcode(MOVEMENT_ITEM item)
        {
            bool result = LinkedGoods.ContainsKey(item.ID_GOODS);
            if (result && !BarcodeCachFeature.LinkedGoodsByDoc.Contains(item.ID_GOODS))
            {
                var barcodes = LinkedGoods[item.ID_GOODS].Barcodes;
                if (barcodes.Any(x => BarcodeCachFeature.LinkedBarcodesByDoc.Contains(x.Value.Barcode)))
                {
                    return true;
                }

                // When no conflict is found, the item is handed to the feature before returning
                // false, so this check changes feature state.
                BarcodeCachFeature.AddLinkedbarcode(item);
                
                return false;
            }

            return result && LinkedGoods[item.ID_GOODS].Barcodes.Any(b => b.Value.Goods.Any(g => BarcodeCachFeature.LinkedGoodsByDoc.Contains(g.Key) && g.Key != item.ID_GOODS));
        }

        /// <summary>
        /// The document is reloaded in Edit mode after the restore so that the reserve, robot state
        /// and validation all work from the restored data. Validate runs silently before Save so
        /// that _hasWarnings is current.
        /// </summary>
        private void RestoreAndActualReserve(DataRowItem item)
        {
            _bl.Restore(item);

            var movement = (MOVEMENT) Load(item, EEditMode.Edit);
            var reserve = new DocumentReserve();
            reserve.ActualCurrentReserve(movement);
            
            // If a robot session is still open for this document, it is marked "SWL"; Save below
            // keeps that state.
            if (RobotManager.Instance.DocumentHasOpenSession(movement.ID_MOVEMENT_GLOBAL, Guid.Empty, Guid.Empty))
                movement.DOCUMENT_STATE = "SWL";

            Validate(movement, true, false);
            Save(movement);
        }

        /// <summary>
        /// The result fields are reset first, so any early return inside ValidateAndProc leaves
        /// genActRevaluation false and no act is created. Act creation runs outside the lock, and
        /// the grid refreshes in finally even if it throws.
        /// </summary>
        public void Proc(DataRowItem item)
        {
            idStoreFrom = 0;
            idStoreTo = 0;
            genActRevaluation = false;
            idMovementGlobal = null;

            LockableObjectOperation(ValidateAndProc, item);
            try
            {
                if (genActRevaluation)
                    CreateNewAct(idStoreFrom, idStoreTo, idMovementGlobal.Value, item);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                RefreshGrid(item);
            }
        }
        
        /// <summary>
        /// The steps run in order and each can stop the chain: load, reserve completion,
        /// validation, the registrator check, then unloading from the robot. Only after all of
        /// these does the business layer process the document, clear the reserve and unload items,
        /// and lock the external store.
        /// </summary>
        private void ValidateAndProc(DataRowItem item)
        {
            var movement = (MOVEMENT)Load(item, EEditMode.Edit);
            Reserve.LoadComplete(movement, false, EEditMode.Edit);

            // Validation runs with proc = true, so the stricter processing-only errors apply:
            // lgota movings error instead of warning, KIZ code error and contract lock date
            // checks. The registrator registers disposal, so it runs only once they have passed.
            if (!Validate(movement, false, true)) return;
            var registratorArgs = new ValidationArgs(movement);
            registratorArgs.AddError(new InvalidRegistratorResponseValidationError(movement));
            if (!ValidationUtils.ContinueWithWarningsAndBreakOnErrors(registratorArgs)) return;
            var unloadFuncTor = new MovementUnloadFunctor();
            // ValidateAndSave is passed as the unloader's callback. A false result stops
            // processing before anything is posted.
            if (!unloadFuncTor.UnloadFromRobot(movement, false, ValidateAndSave)) return;

            _bl.Proc(item);

            var reserve = new DocumentReserve();
            reserve.ClearCurrentReserve(movement.ID_MOVEMENT_GLOBAL);
            MovementRobotBl.ClearUnloadItems(movement.Items, movement);
            
            ExternalStoreController.ExternalStoreLock(movement.ID_MOVEMENT_GLOBAL);
            
            // These fields are set last, so they tell Proc to create an act only after processing
            // has completed.
            genActRevaluation = movement.GEN_ACT_REVALUATION;
            idStoreFrom = movement.ID_STORE_FROM;
            idStoreTo = movement.ID_STORE_TO;
            idMovementGlobal = movement.ID_MOVEMENT_GLOBAL;
        }

        /// <summary>
        /// Builds a saved revaluation act for the receiving store, using that store's pricing
        /// model. The base document text is the description followed by the number and date; for
        /// example, number 15 gives "&lt;description&gt; (15 от &lt;date as dd.MM.yyyy&gt;)". When
        /// no act items load, nothing is saved.
        /// </summary>
        private void CreateNewAct(long idStoreFrom, long idStoreTo, Guid idMovement, DataRowItem dataRowItem)
        {
            var storeFrom = storeBl.Load(idStoreFrom) as STORE;
            var storeTo = storeBl.Load(idStoreTo) as STORE;

            if (storeFrom != null)
            {
                var d = new BaseDocumentTypeDescription(BaseDocumentType.Movement);
                var numStr = Utils.GetString(dataRowItem.Row, d.DocNumField);
                var date = Utils.GetDate(dataRowItem.Row, d.DocDateField);
                var baseDocText = d.Description + String.Format(" ({0}{1})", numStr, String.Format(" от {0:dd.MM.yyyy}", date));

                ACT_REVALUATION2 act = new ACT_REVALUATION2()
                {
                    ID_ACT_REVALUATION2_GLOBAL = Guid.NewGuid(),
                    ID_STORE = storeTo.ID_STORE,
                    ID_CONTRACTOR = storeTo.ID_CONTRACTOR,
                    ID_PRICING_PRICING_MODEL = storeTo.ID_PRICING_PRICING_MODEL,
                    DATE = DateTime.Now,
                    BASE_DOC_TEXT = baseDocText,
                    NEW_BARCODE = true,
                    COMMENT = string.Format("Автоматическая переоценка для {0} по установленной на складе приёмки модели ценообразования", baseDocText),
                    DOCUMENT_STATE = "SAVE"
                };

                var actItems = actBl.LoadItems(act.ID_ACT_REVALUATION2_GLOBAL, idMovement, idStoreFrom);

                if (actItems.Count > 0)
                {
                    ActRevaluation2Form.SetRetailVATFromGoodsVAT(actItems);
                    act.Items.AddRange(actItems);

                    // This recalculation, of type Percent with value 0, is passed to CalculateItem
                    // for every item.
                    ActRevaluation2Form.PriceRecalc priceRecalc = new ActRevaluation2Form.PriceRecalc
                    {
                        Type = PricingRecalculationType.Percent,
                        Value = 0
                    };

                    // The calculator is built on the act's pricing model. LinkedPricingModels
                    // builds and initializes a further calculator on demand for each other model
                    // ID it needs.
                    ActRevaluation2Calculator actRevaluation2Calculator =
                        new ActRevaluation2Calculator(act.ID_PRICING_PRICING_MODEL,
                            new LinkedPricingModels(
                                act.ID_PRICING_PRICING_MODEL,
                                (long id) =>
                                {
                                    var calculator = new ActRevaluation2Calculator(id, null);
                                    calculator.Init(act);
                                    return calculator;
                                }));

                    actRevaluation2Calculator.Init(act);
                    decimal supplierVat = 0, supplierPriceVat = 0, retailVat = 0, retailPriceVat = 0;

                    // Each item is calculated first, and then its four sums are added to the
                    // running totals that become the act header sums.
                    act.Items.ForEach(i =>
                    {
                        ActRevaluation2Form.CalculateItem(actRevaluation2Calculator, act, i, priceRecalc, false);
                        supplierVat += i.SUPPLIER_VAT_SUM;
                        supplierPriceVat += i.SUPPLIER_SUM_VAT;
                        retailVat += i.RETAIL_VAT_SUM;
                        retailPriceVat += i.RETAIL_SUM_VAT;
                    });
                    act.SVAT_SUP = supplierVat;
                    act.SUM_SUP = supplierPriceVat;
                    act.SVAT_SAL = retailVat;
                    act.SUM_SAL = retailPriceVat;

                    // The act is saved and then processed only when at least one item was loaded.
                    actBl.Save(act);
                    actBl.Proc(act.ID_ACT_REVALUATION2_GLOBAL);
                }
            }
        }

        public void UnProc(DataRowItem item)
        {
            LockableObjectOperation(LockableUnProc, item);
            RefreshGrid(item);
        }

        /// <summary>
        /// Loads the document through LoadSimple and checks it before the business-layer unproc.
        /// After that, the reserve is recalculated and a silent Validate sets _hasWarnings for the
        /// following Save.
        /// </summary>
        private void LockableUnProc(DataRowItem item)
        {
            var movement = (MOVEMENT)LoadSimple(item);
            if (!ValidateBeforeUnProc(movement)) return;

            _bl.UnProc(item);
            
            var reserve = new DocumentReserve();
            reserve.ActualCurrentReserve(movement);

            Validate(movement, true, false);
            Save(movement);
        }

        public void ShowLotMovement(DataRowItem item)
        {
            var form = new StoreMovementForm();
            form.ShowDocument(8L, item.Guid);
        }

        /// <summary>
        /// Only rows in state "PROC" are exported; other rows are skipped without notice. Each
        /// export is saved under the Export path in the application folder, and the info message
        /// appears even when nothing was exported.
        /// </summary>
        public void Export2XML(IGridController gridController)
        {
            string filename = Path.Combine(Utils.AppDir(), "Export");

            foreach (DataRow row in gridController.SelectedRows())
            {
                string state = Utils.GetString(row, "DOCUMENT_STATE");
                if (state != "PROC")
                    continue;

                var document = new Export2Sst.Export2Invoice();
                document.Export("USP_EXPORT_MOVEMENT_2_XML", gridController.RowGuid(row));
                document.Save(filename);
            }
            Logger.ShowInfo(String.Format("Выбранные документ(ы) экспортированы в {0}", filename));
        }

        /// <summary>
        /// "SAVE" is editable unless EXTERNAL_STORE_LOCK is set, and "SWE" is always editable.
        /// "SWL" is editable only when MovementItemUtils.Gspo is set or the user is an admin. Any
        /// other state, such as "PROC", is read-only.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject item)
        {
            var movement = (MOVEMENT)item;
            var status = movement.DOCUMENT_STATE;

            if (status.Equals("SAVE") && !(movement.EXTERNAL_STORE_LOCK))
                return true;

            if (status.Equals("SWE"))
                return true;

            if (status.Equals("SWL"))
            {
                if ((MovementItemUtils.Gspo) || SecurityContextEx.Context.User.Is_admin)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// These overloads and the loaders that follow pass straight through to MOVEMENT_BL without
        /// adding anything.
        /// </summary>
        public List<MOVEMENT_ITEM> LoadItems(MOVEMENT movement, List<long> lotsList)
        {
            return _bl.LoadItems(movement, lotsList);
        }

        public List<MOVEMENT_ITEM> LoadItems(Lot lotsList)
        {
            return _bl.LoadItems(lotsList);
        }

        public List<MOVEMENT_ITEM> LoadItems(List<Remains> lotsList, long idStoreFrom, long idStoreTo)
        {
            return _bl.LoadItems(lotsList, idStoreFrom, idStoreTo);
        }

        public List<MOVEMENT_ITEM> LoadStoreItems(long idStore, Guid idMovementReason, string storedProcedure,
            Guid idMovementItemGlobal)
        {
            return _bl.LoadStoreItems(idStore, idMovementReason, storedProcedure, idMovementItemGlobal);
        }
        public List<MOVEMENT_ITEM> LoadConcurItems(List<ConcuredLots> list, long idStoreFrom, long idStoreTo)
        {
            return _bl.LoadConcurItems(list, idStoreFrom, idStoreTo);
        }
        public List<MOVEMENT_ITEM> LoadDocItems(List<Guid> docsList, string docType, long idStoreFrom, long idStoreTo)
        {
            return _bl.LoadDocItems(docsList, docType, idStoreFrom, idStoreTo);
        }
        public List<MOVEMENT_ITEM> LoadStoreItems(long idStoreFrom, long idStoreTo)
        {
            return _bl.LoadStoreItems(idStoreFrom, idStoreTo);
        }
        
        public List<MOVEMENT_ITEM> LoadStoreAndTCDItems(long idStoreFrom, long idStoreTo, List<TCD_LOT_DATA> tcdDataList)
        {
            return _bl.LoadStoreAndTCDItems(idStoreFrom, idStoreTo, tcdDataList);
        }

        public DataTable GetMovementLots(XmlDocument doc, long idStore, Guid idStorePlace)
        {
            return _bl.GetMovementLots(doc, idStore, idStorePlace);
        }

        public Guid? GetKizIdByValue(string kiz)
        {
            return _bl.GetKizId(kiz);
        }

        /// <summary>
        /// At the Current level only the edited field is checked; for example, QUANTITY triggers
        /// the quantity and weight checks. At the Row level the whole row is checked. At every
        /// level the supplier, contract, request and gos contract item checks then run.
        /// </summary>
        public void ValidateItem(MOVEMENT obj, REQUEST request, ISupplierDataValidator supplierDataValidator,
            SupplierDataCheckLogic.SupplierDataCheckValidationState state, ValidationArgs args, bool processing)
        {
            MOVEMENT_ITEM item = (MOVEMENT_ITEM)args.Item;
            switch (args.Level)
            {
                case ValidationLevel.Current:
                    switch (args.FieldName)
                    {
                        case "QUANTITY":
                            args.AddError(new InvalidQtyValidationError(obj, item));
                            args.AddError(new InvalidWeightQuantityValidationError(item.QUANTITY, item.IS_WEIGHT));
                            break;
                        case "LOT_NAME":
                            args.AddError(new InvalidLotDocDateValidationError(obj.DATE, item.LOT_DOC_DATE));
                            break;
                    }
                    break;
                case ValidationLevel.Row:
                    args.AddError(new DuplicateGoodsValidationError(obj, item));
                    // The error and the warning both receive IsDuplicateBarcode, so one row check
                    // can call it twice, and it can change state each time.
                    args.AddError(new DuplicateBarcodesValidationError(obj, item, IsDuplicateBarcode));
                    args.AddError(new DuplicateBarcodesValidationWarning(obj, item, IsDuplicateBarcode));
                    args.AddError(new DuplicateLotsValidationError(obj, item));
                    args.AddError(new InvalidLotStoreValidationError(obj, item));
                    args.AddError(new InvalidMatrixValidationError(obj, item));
                    args.AddError(new ItemHasNoBarcodeValidationError(obj, item));
                    args.AddError(new ItemHasNoBarcodeValidationWarning(obj, item));
                    args.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.Movement, obj.Items, item ));
                    args.AddError(new InvalidExpirationDateValidationWarning(obj, item));
                    args.AddError(new InvalidMovementItemGosContractValidationError(this, obj, item));
                    args.AddError(new InvalidKizItemQuantityValidationError(obj, item));
                    break;
            }
            // A null validator skips the supplier checks; ValidateItemOnEdit relies on this.
            if (supplierDataValidator != null)
            {
                supplierDataValidator.Validate(new MovementSupplierDataCheckEnvironment(obj),
                    new MovementSupplierDataCheckItem(item), args, state);
            }
            var contract = GetContract(obj);
            ContractsController.IsValidDocItem(obj, contract, args);
            RequestObjectController.IsValidRequestDocItem(obj, request, args);

            //Проверяем номенклатурную позицию закупки
            _gosContractDocValidator.ValidateItem(GetGosContract(obj.IdGosContract), obj, args);
        }

        /// <summary>
        /// Runs item validation on e without supplier checks. The return value comes from a
        /// separate summary of item warnings across all items, and is true only when that summary
        /// is empty.
        /// </summary>
        public bool ValidateItemOnEdit(MOVEMENT obj, ValidationArgs e)
        {
            ValidateItem(obj, _requestCache[obj.ID_REQUEST], null,
                SupplierDataCheckLogic.SupplierDataCheckValidationState.Validation, e, false);

            ValidationArgs e1 = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(e1, obj.Items);
            return e1.Errors.Length == 0;
        }

        /// <summary>
        /// Resets _hasWarnings and loads the gos contract fresh rather than from the cache. With
        /// proc set, the lgota movings and KIZ checks use their error forms, and the contract lock
        /// date check is added. In silent mode it returns true after gathering everything, without
        /// showing any messages.
        /// </summary>
        public bool Validate(IBusinessObject item, bool silent = false, bool proc = false)
        {
            _hasWarnings = false;

            var movement = (MOVEMENT)item;
            var gosContract = new GosContractController().Load(movement.IdGosContract);

            // Installs the item callback with this proc flag before any item summary is gathered.
            ValidateItems(movement, proc);

            ValidationArgs e = new ValidationArgs(movement);
            e.AddError(new InvalidDateValidationError(movement));
            // CreationControlValidate is passed in as a delegate to decide whether the contractor
            // pair is allowed.
            e.AddError(new InvalidStoreValidationError(movement, CreationControlValidate));
            e.AddError(new InvalidItemsCountValidationError(movement));
            e.AddError(new InvalidMovementPretensionForStoreTypeValidationError(movement, _movementPretensionImportantDestStoreTypes));
            e.AddError(new InvalidExternalStoresValidationError(movement));
            if (isGardelia)
            {
                e.AddError(new InvalidStoreToOffBalanceValidationError(movement));
            }
            
            if (proc)
            {
                e.AddError(_lgotaMovingsValidationFactory.CreateError(movement.ID_STORE_FROM, movement.ID_STORE_TO));
                e.AddError(new SameInnAndDifferentKizCodesValidationError(movement));
            }
            else
            {
                e.AddError(_lgotaMovingsValidationFactory.CreateWarning(movement.ID_STORE_FROM, movement.ID_STORE_TO));
                e.AddError(new SameInnAndDifferentKizCodesValidationWarning(movement));
                if (isGardelia)
                {
                    e.AddError(new InvalidStoreFromStoreToComissionAgentContractValidationError(movement));
                }
            }

            _gosContractDocValidator.ValidateDoc(gosContract, movement, e, proc);
            e.AddError(new InvalidMovementGosContractValidationError(this, movement));

            var contract = GetContract(movement);
            ContractsController.CheckDocContracts(movement, contract, e);

            if (proc)   // сторого только при обработке, сообщение
            {
                ContractsController.CheckLockDateDocContracts(movement, contract, e);
            }

            _supplierDataValidator.ValidateEnvironment(new MovementSupplierDataCheckEnvironment(movement), e,
                new[]
                {
                    TypeSupplierDataCheck.SupplierNDS
                    , TypeSupplierDataCheck.BuyerNDS
                });

            // The summary is gathered before the silent exit, so even silent calls set
            // _hasWarnings, which the following Save uses.
            ValidationArgs summaryWarnings = new ValidationArgs(movement);
            ValidationUtils.GetValidationItemSummaryWarnings(summaryWarnings, movement.Items);
            foreach (var warning in summaryWarnings.Errors)
            {
                if (warning is ItemValidationWarning)
                {
                    _hasWarnings = true;
                    break;
                }
            }

            // Returns true even when errors were collected, so a silent call never blocks the Save
            // that follows it.
            if (silent) return true; //Если ошибки не нужно показывать окну

            WarnNotPrintedBarCode(movement);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(e, summaryWarnings);
        }

        /// <summary>
        /// Checks that must pass before the business layer unprocesses the document.
        /// </summary>
        private bool ValidateBeforeUnProc(MOVEMENT movement)
        {
            ValidationArgs e = new ValidationArgs(movement);
            e.AddError((new InvalidUnprocHospitalAptekaValidationError(movement)));
            e.AddError(new MovementWithKizItemsValidationError(movement));

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(e);
        }

        /// <summary>
        /// Always returns true, because UnloadFromRobot uses it as a callback to persist the
        /// document.
        /// </summary>
        public bool ValidateAndSave(IBusinessObject movement)
        {
            Validate(movement, true);
            Save(movement);
            return true;
        }

        /// <summary>
        /// Builds a new supplier validator on each call instead of reusing _supplierDataValidator.
        /// The callback is replaced only for documents that may be edited.
        /// </summary>
        public void ValidateItems(IBusinessObject item, bool proc)
        {
            MOVEMENT movement = (MOVEMENT)item;

            if (CanModifyObject(movement))
            {
                var checkFactory = new SettingsExpressionFactory(_conditionParams, new CachedHierarchicalTableProvider());
                ISupplierDataValidator supplierDataValidator = SupplierDataCheckController.CreateValidator(
                    checkFactory, _checkProjections, new EntityCache());

                movement.ValidateItem = (sender, args) =>
                    ValidateItem(movement, _requestCache[movement.ID_REQUEST], supplierDataValidator, SupplierDataCheckLogic.SupplierDataCheckValidationState.Validation, args, proc);
            }
        }

        /// <summary>
        /// Shows one info message when the option is on and at least one item has IS_PRINTED_LOT
        /// false.
        /// </summary>
        public void WarnNotPrintedBarCode(MOVEMENT obj)
        {
            if (!ShowWarnIfBarCodeNotPrinted) return;

            var anyNotPrinted = obj.Items.Any(item => !item.IS_PRINTED_LOT);
            if (anyNotPrinted)
                Logger.ShowInfo(
                    "В документе есть партии по которым штрих код не был напечатан");
        }

        /// <summary>
        /// True only when the business layer returns a parent contractor equal to
        /// idParentContractor; a missing parent gives false.
        /// </summary>
        private bool IsParentContractor(long idParentContractor, long idContractor)
        {
            long? idContractorResult = _bl.GetParentContractor(idContractor);
            return (idContractorResult.HasValue && (idContractorResult.Value == idParentContractor));
        }

        private bool IsContractorSelf(long idContractor)
        {
            return _bl.IsContractorSelf(idContractor);
        }

        /// <summary>
        /// For example: a target of 0 or less passes; control switched off passes; equal IDs pass;
        /// source 10 with target 20 passes only if the parent of 20 is 10. A source of 0 with a
        /// different positive target fails while control is on.
        /// </summary>
        public bool CreationControlValidate(long idContractorFrom, long idContractorTo)
        {
            return ((idContractorTo <= 0) || !_enableCreationControl || (idContractorTo == idContractorFrom) ||
                    ((idContractorFrom > 0) && IsParentContractor(idContractorFrom, idContractorTo)));
        }

        public long? GetMovementIdByDocumentBaseId(Guid documentBaseId)
        {
            return _bl.GetMovementIdByDocumentBaseId(documentBaseId);
        }
        
        public Tuple<bool, string> CheckStoreForActRevaluation (long idStore)
        {
            return _bl.CheckStoreForActRevaluation(idStore);
        }

        /// <summary>
        /// True only when the receiving store has a Scanner robot and the document state is "SWL".
        /// </summary>
        public bool ProcessLoadToRobot(MOVEMENT obj)
        {
            return RobotManager.Instance.IsStockRobot(obj.ID_STORE_TO, RobotType.Scanner)
                  && obj.DOCUMENT_STATE == "SWL";
        }

        /// <summary>
        /// Guid.Empty returns null and leaves the cache untouched. Alternating between two
        /// contracts reloads the contract on every switch.
        /// </summary>
        private CONTRACTS_WITH_GOODS GetContract(MOVEMENT movement)
        {
            if (movement.ID_CONTRACTS_GLOBAL == Guid.Empty)
            {
                return null;
            }

            if (_contract == null || _contract.ID_CONTRACTS_GLOBAL != movement.ID_CONTRACTS_GLOBAL)
            {
                _contract = new CONTRACTS_BL().LoadWithGoods(movement.ID_CONTRACTS_GLOBAL);
            }

            return _contract;
        }

        /// <summary>
        /// Entries stay for the controller's lifetime and are never refreshed. Whatever Load
        /// returns is stored, a null result included, so it is not reloaded later.
        /// </summary>
        private sealed class GosContractCache
        {
            private readonly Dictionary<Guid, GOS_CONTRACT> _cache;
            private readonly GosContractController _controller;

            public GosContractCache(GosContractController controller)
            {
                _controller = controller;
                _cache = new Dictionary<Guid, GOS_CONTRACT>();
            }

            /// <summary>
            /// Guid.Empty returns null without adding an entry.
            /// </summary>
            public GOS_CONTRACT Get(Guid idGosContract)
            {
                if (idGosContract == Guid.Empty)
                {
                    return null;
                }

                if (!_cache.ContainsKey(idGosContract))
                {
                    _cache.Add(idGosContract, _controller.Load(idGosContract));
                }

                return _cache[idGosContract];
            }
        }
    }
}
